namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: plays an action card, alone or on another player of the room (0 for alone); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_UseAniCard : GameMsgBase
    {
        public uint m_nCardID;
        public uint m_nRecvRoleID;

        public GameMsg_C2S_UseAniCard() : base(GameMsgType.MSG_C2S_UseAniCard)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCardID);
            DataOut.PutUInt(m_nRecvRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCardID = DataIn.GetUInt();
            m_nRecvRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UseAniCard();
        }
    }
}
