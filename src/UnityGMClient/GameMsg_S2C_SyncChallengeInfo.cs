namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the ranked challenge's
    /// season end, the player's level and stars, today's match time (server time), whether the
    /// daily box waits, and what a refresh of the exchange costs.
    /// </summary>
    public class GameMsg_S2C_SyncChallengeInfo : GameMsgBase
    {
        public uint m_nSeasonEndTime;
        public byte m_nLevel;
        public byte m_nStarCount;
        public uint m_nMatchStartTime;
        public uint m_nMatchEndTime;
        public bool m_bHasDailyReward;
        public uint m_nRefreshCost;

        public GameMsg_S2C_SyncChallengeInfo() : base(GameMsgType.MSG_S2C_SyncChallengeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSeasonEndTime);
            DataOut.PutByte(m_nLevel);
            DataOut.PutByte(m_nStarCount);
            DataOut.PutUInt(m_nMatchStartTime);
            DataOut.PutUInt(m_nMatchEndTime);
            DataOut.PutBool(m_bHasDailyReward);
            DataOut.PutUInt(m_nRefreshCost);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSeasonEndTime = DataIn.GetUInt();
            m_nLevel = DataIn.GetByte();
            m_nStarCount = DataIn.GetByte();
            m_nMatchStartTime = DataIn.GetUInt();
            m_nMatchEndTime = DataIn.GetUInt();
            m_bHasDailyReward = DataIn.GetBool();
            m_nRefreshCost = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncChallengeInfo();
        }
    }
}
