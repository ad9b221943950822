namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetBabyBagRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<DBBabyItem> m_listItem = new List<DBBabyItem>();
        public bool m_bEnd;

        public GameMsg_S2C_GetBabyBagRes() : base(GameMsgType.MSG_S2C_GetBabyBagRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listItem.Count);
            foreach (DBBabyItem item in m_listItem)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutBool(m_bEnd);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_listItem.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                DBBabyItem info = new DBBabyItem();
                info.doDecode(DataIn);
                m_listItem.Add(info);
            }
            m_bEnd = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetBabyBagRes();
        }
    }
}
