namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_PushPopConfigRes : GameMsgBase
    {
        public List<ushort> m_listWnd = new List<ushort>();

        public GameMsg_S2C_PushPopConfigRes() : base(GameMsgType.MSG_S2C_PushPopConfigRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listWnd.Count);
            foreach (ushort item in m_listWnd)
            {
                DataOut.PutUShort(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listWnd.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                ushort item = DataIn.GetUShort();
                m_listWnd.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PushPopConfigRes();
        }
    }
}
