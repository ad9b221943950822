namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the result code, the page count and the page's entries; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleDiary_GetContentRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nMaxPage;
        public List<ClientData.LoverDiaryContent> m_listContent = new List<ClientData.LoverDiaryContent>();

        public GameMsg_S2C_CoupleDiary_GetContentRes() : base(GameMsgType.MSG_S2C_CoupleDiary_GetContentRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nMaxPage);
            DataOut.PutUShort((ushort)m_listContent.Count);
            for (int i = 0; i < m_listContent.Count; ++i)
            {
                m_listContent[i].doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nMaxPage = DataIn.GetUInt();
            m_listContent.Clear();
            ushort contentCount = DataIn.GetUShort();
            for (int i = 0; i < contentCount; ++i)
            {
                ClientData.LoverDiaryContent elem = new ClientData.LoverDiaryContent();
                elem.doDecode(DataIn);
                m_listContent.Add(elem);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleDiary_GetContentRes();
        }
    }
}
