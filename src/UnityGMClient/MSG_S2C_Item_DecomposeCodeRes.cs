namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class MSG_S2C_Item_DecomposeCodeRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public string m_strNewCode = "";

        public MSG_S2C_Item_DecomposeCodeRes() : base(GameMsgType.MSG_S2C_Item_DecomposeCodeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutString(m_strNewCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_strNewCode = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new MSG_S2C_Item_DecomposeCodeRes();
        }
    }
}
