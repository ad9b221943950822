using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// A row of the star light ranking and whether it is the one picked.
    /// </summary>
    public class StarLightRankItemData
    {
        public CStarAvenueRankRow rowInfo;
        public bool isSelected;
    }
}
