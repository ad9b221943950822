namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the action card that a player of the room plays ends; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyStopAniCard : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_S2C_NotifyStopAniCard() : base(GameMsgType.MSG_S2C_NotifyStopAniCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyStopAniCard();
        }
    }
}
