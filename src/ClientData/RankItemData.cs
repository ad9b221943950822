using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// One row of a rank list and whether its player is the one shown.
    /// </summary>
    public class RankItemData
    {
        public CRankRowInfo rowInfo;
        public bool isSelected;
    }
}
