namespace UnityGMClient.Network
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A message on the wire: a ushort total size (counting itself), a ushort id, then the body
    /// that doEncode writes and doDecode reads.
    /// </summary>
    public class XLuaGameMsgBase
    {
        protected ushort m_msgId;
        protected int m_nSize;

        public XLuaGameMsgBase(ushort msgId)
        {
            m_msgId = msgId;
        }

        public ushort MsgId
        {
            get { return m_msgId; }
        }

        public void SetSize(int size)
        {
            m_nSize = size;
        }

        public int GetSize()
        {
            return m_nSize;
        }

        /// <summary>
        /// Reads the body; MsgMap has already read the size and the id.
        /// </summary>
        public bool decodeMessage(NetReadBuffer DataIn)
        {
            return doDecode(DataIn);
        }

        /// <summary>
        /// Writes the whole frame: size, id and body; the size is filled in once the body is written.
        /// </summary>
        public bool encodeMessage(NetWriteBuffer DataOut)
        {
            int start = DataOut.getPostion();
            DataOut.PutUShort(0);
            DataOut.PutUShort(m_msgId);
            if (!doEncode(DataOut))
            {
                return false;
            }
            m_nSize = DataOut.getPostion() - start;
            DataOut.PutUShort(start, (ushort)m_nSize);
            return true;
        }

        public virtual bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public virtual bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
