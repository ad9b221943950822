namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetAchievementRewardRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<uint> m_nLastScore = new List<uint>();

        public GameMsg_S2C_GetAchievementRewardRes() : base(GameMsgType.MSG_S2C_GetAchievementRewardRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_nLastScore.Count);
            foreach (uint item in m_nLastScore)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nLastScore.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint item = DataIn.GetUInt();
                m_nLastScore.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAchievementRewardRes();
        }
    }
}
