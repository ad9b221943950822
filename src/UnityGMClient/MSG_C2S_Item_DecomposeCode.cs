namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class MSG_C2S_Item_DecomposeCode : GameMsgBase
    {
        public string m_strOldCode = "";
        public string m_strNewCode = "";

        public MSG_C2S_Item_DecomposeCode() : base(GameMsgType.MSG_C2S_Item_DecomposeCode)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strOldCode);
            DataOut.PutString(m_strNewCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strOldCode = DataIn.GetPerfixString();
            m_strNewCode = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new MSG_C2S_Item_DecomposeCode();
        }
    }
}
