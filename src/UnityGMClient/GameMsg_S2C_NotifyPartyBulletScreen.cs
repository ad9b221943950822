namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyPartyBulletScreen : GameMsgBase
    {
        public byte m_nType;
        public uint m_nCost;
        public uint m_nSenderID;
        public string m_strSenderName = "";
        public byte m_nSex;
        public string m_strContent = "";

        public GameMsg_S2C_NotifyPartyBulletScreen() : base(GameMsgType.MSG_S2C_NotifyPartyBulletScreen)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nCost);
            DataOut.PutUInt(m_nSenderID);
            DataOut.PutString(m_strSenderName);
            DataOut.PutByte(m_nSex);
            DataOut.PutString(m_strContent);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nCost = DataIn.GetUInt();
            m_nSenderID = DataIn.GetUInt();
            m_strSenderName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_strContent = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyPartyBulletScreen();
        }
    }
}
