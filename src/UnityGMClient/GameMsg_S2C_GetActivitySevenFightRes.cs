namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: the state of each day's
    /// quest, from the first day (an eQuestState).
    /// </summary>
    public class GameMsg_S2C_GetActivitySevenFightRes : GameMsgBase
    {
        public List<byte> m_listState = new List<byte>();

        public GameMsg_S2C_GetActivitySevenFightRes() : base(GameMsgType.MSG_S2C_GetActivitySevenFightRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listState.Count);
            foreach (byte item in m_listState)
            {
                DataOut.PutByte(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listState.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listState.Add(DataIn.GetByte());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivitySevenFightRes();
        }
    }
}
