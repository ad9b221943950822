/*
 * Client-to-server paging request: a ushort page number followed by a one-byte count. doEncode and
 * doDecode handle the two fields in the same order.
 */
namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    public class GameMsg_C2S_DanceGroup_GetList : GameMsgBase
    {
        public ushort m_nPage;
        /// <summary>
        /// A byte, so the count can only range from 0 to 255. A larger value cannot be stored in
        /// this field at all.
        /// </summary>
        public byte m_nCount;

        public GameMsg_C2S_DanceGroup_GetList() : base(GameMsgType.MSG_C2S_DanceGroup_GetList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPage = DataIn.GetUShort();
            m_nCount = DataIn.GetByte();
            return true;
        }
    }
}
