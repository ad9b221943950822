using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// One row of the baby ranking and whether its family is the one shown.
    /// </summary>
    public class RankBabyItemData
    {
        public CBabyRankClientInfo rowInfo;
        public bool isSelected;
    }
}
