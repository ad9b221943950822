namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class MSG_S2C_Item_SyncDecomposeCode : GameMsgBase
    {
        public string m_strCurCode = "";

        public MSG_S2C_Item_SyncDecomposeCode() : base(GameMsgType.MSG_S2C_Item_SyncDecomposeCode)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strCurCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strCurCode = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new MSG_S2C_Item_SyncDecomposeCode();
        }
    }
}
