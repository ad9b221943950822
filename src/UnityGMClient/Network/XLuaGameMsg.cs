namespace UnityGMClient.Network
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A message whose body the Lua side reads and writes: the body is kept as raw bytes.
    /// </summary>
    public class XLuaGameMsg : XLuaGameMsgBase
    {
        public byte[] m_Data = new byte[0];

        public XLuaGameMsg(ushort msgId) : base(msgId)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBytes(m_Data);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Data = DataIn.GetBytes(m_nSize - 4);
            return true;
        }
    }
}
