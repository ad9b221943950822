namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SyncBlindBox : GameMsgBase
    {
        public List<BlindBoxInfo> m_listBox = new List<BlindBoxInfo>();
        public List<uint> m_listBadge = new List<uint>();

        public GameMsg_S2C_SyncBlindBox() : base(GameMsgType.MSG_S2C_SyncBlindBox)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listBox.Count);
            foreach (BlindBoxInfo item in m_listBox)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_listBadge.Count);
            foreach (uint item in m_listBadge)
            {
                DataOut.PutUInt(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listBox.Clear();
            ushort cnt0 = DataIn.GetUShort();
            for (int i0 = 0; i0 < cnt0; ++i0)
            {
                BlindBoxInfo item0 = new BlindBoxInfo();
                item0.doDecode(DataIn);
                m_listBox.Add(item0);
            }
            m_listBadge.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                m_listBadge.Add(DataIn.GetUInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncBlindBox();
        }
    }
}
