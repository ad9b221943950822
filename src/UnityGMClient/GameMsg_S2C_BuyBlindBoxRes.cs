namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BuyBlindBoxRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<BlindBoxInfo> m_listBox = new List<BlindBoxInfo>();

        public GameMsg_S2C_BuyBlindBoxRes() : base(GameMsgType.MSG_S2C_BuyBlindBoxRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listBox.Count);
            foreach (BlindBoxInfo item in m_listBox)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_listBox.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                BlindBoxInfo info = new BlindBoxInfo();
                info.doDecode(DataIn);
                m_listBox.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BuyBlindBoxRes();
        }
    }
}
