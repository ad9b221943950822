namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateBabyBag : GameMsgBase
    {
        public List<long> m_setDelete = new List<long>();
        public List<DBBabyItem> m_setUpdate = new List<DBBabyItem>();

        public GameMsg_S2C_UpdateBabyBag() : base(GameMsgType.MSG_S2C_UpdateBabyBag)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_setDelete.Count);
            foreach (long item in m_setDelete)
            {
                DataOut.PutLong(item);
            }
            DataOut.PutUShort((ushort)m_setUpdate.Count);
            foreach (DBBabyItem item in m_setUpdate)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_setDelete.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                long item1 = DataIn.GetLong();
                m_setDelete.Add(item1);
            }
            m_setUpdate.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                DBBabyItem item3 = new DBBabyItem();
                item3.doDecode(DataIn);
                m_setUpdate.Add(item3);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateBabyBag();
        }
    }
}
