namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the player starts a pastime alone (such as fishing), during which others' invitations are turned down; 0 ends it; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeActionState : GameMsgBase
    {
        public byte m_nState;

        public GameMsg_C2S_ChangeActionState() : base(GameMsgType.MSG_C2S_ChangeActionState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nState);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nState = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeActionState();
        }
    }
}
