using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// Which activities are open (the world view's entry buttons ask), and the exchange records
    /// that the exchange windows read, one for each exchange activity type.
    /// </summary>
    public partial class ClientActivity
    {
        private readonly HashSet<uint> m_OpenActIds = new HashSet<uint>();
        private readonly Dictionary<uint, ActivityExchange> m_ActivityExchanges = new Dictionary<uint, ActivityExchange>();

        public bool IsOpenStarLight { get; private set; }
        public bool IsOpenMagicMark { get; private set; }
        public bool IsOpenSongZiTreasure { get; private set; }
        public bool IsOpenTuanZiGift { get; private set; }
        public bool DancerGiftIsOpen { get; private set; }
        public bool SpecialGiftIsOpen { get; private set; }

        public bool IdolRoad_DropIsOpen
        {
            get { return ContainsOpenActId((int)ActivityType.IdolDropActivity); }
        }

        public bool IdolRoad_ExchangeIsOpen
        {
            get { return ContainsOpenActId((int)ActivityType.IdolExchangeActivity); }
        }

        public bool IdolRoad_RecycleIsOpen
        {
            get { return ContainsOpenActId((int)ActivityType.IdolRecycleActivirty); }
        }

        public bool IsOpenFishExchange
        {
            get { return ContainsOpenActId((int)ActivityType.FishExchangeActivity); }
        }

        public bool ContainsOpenActId(int actId)
        {
            return m_OpenActIds.Contains((uint)actId);
        }

        /// <summary>The record of an exchange activity; one not yet heard of has no exchanges made.</summary>
        public ActivityExchange GetActivityExchangeByType(ActivityType type)
        {
            ActivityExchange exchange;
            if (!m_ActivityExchanges.TryGetValue((uint)type, out exchange))
            {
                exchange = new ActivityExchange();
                exchange.m_nType = (uint)type;
                m_ActivityExchanges[(uint)type] = exchange;
            }
            return exchange;
        }

        /// <summary>The star-light entry's red dot: the activity is open and a reward waits.</summary>
        public bool isNeedShowRedPoint()
        {
            return IsOpenStarLight && HasRewardsToReceive_StarLightRoad();
        }
    }
}
