namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_RefreshBlindBoxRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public ushort m_nSeriesID;
        public List<ushort> m_listStyle = new List<ushort>();

        public GameMsg_S2C_RefreshBlindBoxRes() : base(GameMsgType.MSG_S2C_RefreshBlindBoxRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort(m_nSeriesID);
            DataOut.PutUShort((ushort)m_listStyle.Count);
            foreach (ushort item in m_listStyle)
            {
                DataOut.PutUShort(item);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nSeriesID = DataIn.GetUShort();
            m_listStyle.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_listStyle.Add(DataIn.GetUShort());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshBlindBoxRes();
        }
    }
}
