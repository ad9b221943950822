namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a player of the room plays an action card, alone or on another (0); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyUseAniCard : GameMsgBase
    {
        public uint m_nSendRoleID;
        public uint m_nRecvRoleID;
        public uint m_nCardID;

        public GameMsg_S2C_NotifyUseAniCard() : base(GameMsgType.MSG_S2C_NotifyUseAniCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSendRoleID);
            DataOut.PutUInt(m_nRecvRoleID);
            DataOut.PutUInt(m_nCardID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSendRoleID = DataIn.GetUInt();
            m_nRecvRoleID = DataIn.GetUInt();
            m_nCardID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyUseAniCard();
        }
    }
}
