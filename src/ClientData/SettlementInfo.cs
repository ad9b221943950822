using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// 结算信息: what the settlement window shows at the end of a dance: every dancer's result,
    /// whether the local player won and with which grade, the gold, experience and items earned,
    /// and how much of today's gold, experience and couple allowances is used.
    /// </summary>
    public class SettlementInfo
    {
        public List<SettlementPlayer> listPlayer = new List<SettlementPlayer>();
        public bool isWin;
        public bool isCoupleDance;
        public eSettlementLevel selfLv = eSettlementLevel.D;
        public int myScore;
        public uint gold;
        public uint exp;
        public List<RewardItemElem> rewardList = new List<RewardItemElem>();
        public uint dailyGold;
        public uint dailyExp;
        public uint dailyCouple;

        /// <summary>Best place first, so the window's cells show the dancers in their order.</summary>
        public void SortPlayerList()
        {
            listPlayer.Sort((a, b) => a.rank.CompareTo(b.rank));
        }
    }
}
