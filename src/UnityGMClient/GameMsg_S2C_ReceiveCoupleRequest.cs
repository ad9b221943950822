namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a love letter to the role (its sender, paper and text); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ReceiveCoupleRequest : GameMsgBase
    {
        public uint m_nSenderID;
        public string m_strSenderName = "";
        public byte m_nStyle;
        public string m_strContent = "";

        public GameMsg_S2C_ReceiveCoupleRequest() : base(GameMsgType.MSG_S2C_ReceiveCoupleRequest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSenderID);
            DataOut.PutString(m_strSenderName);
            DataOut.PutByte(m_nStyle);
            DataOut.PutString(m_strContent);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSenderID = DataIn.GetUInt();
            m_strSenderName = DataIn.GetPerfixString();
            m_nStyle = DataIn.GetByte();
            m_strContent = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveCoupleRequest();
        }
    }
}
