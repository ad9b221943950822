namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Mail_GetAllItemsRes : GameMsgBase
    {
        public List<long> m_listIDs = new List<long>();

        public GameMsg_S2C_Mail_GetAllItemsRes() : base(GameMsgType.MSG_S2C_Mail_GetAllItemsRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listIDs.Count);
            foreach (long item in m_listIDs)
            {
                DataOut.PutLong(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listIDs.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                long item = DataIn.GetLong();
                m_listIDs.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Mail_GetAllItemsRes();
        }
    }
}
