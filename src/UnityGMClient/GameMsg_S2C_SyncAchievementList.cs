namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SyncAchievementList : GameMsgBase
    {
        public List<AchievementInfo> m_listAchievement = new List<AchievementInfo>();
        public List<uint> m_listRewardScore = new List<uint>();

        public GameMsg_S2C_SyncAchievementList() : base(GameMsgType.MSG_S2C_SyncAchievementList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listAchievement.Count);
            foreach (AchievementInfo item in m_listAchievement)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_listRewardScore.Count);
            foreach (uint item in m_listRewardScore)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listAchievement.Clear();
            ushort cnt0 = DataIn.GetUShort();
            for (int i0 = 0; i0 < cnt0; ++i0)
            {
                AchievementInfo item0 = new AchievementInfo();
                item0.doDecode(DataIn);
                m_listAchievement.Add(item0);
            }
            m_listRewardScore.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                m_listRewardScore.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncAchievementList();
        }
    }
}
