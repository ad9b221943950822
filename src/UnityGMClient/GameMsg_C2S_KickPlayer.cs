namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the host puts the player at a place out of the room; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_KickPlayer : GameMsgBase
    {
        public short m_nRolePos;

        public GameMsg_C2S_KickPlayer() : base(GameMsgType.MSG_C2S_KickPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nRolePos);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRolePos = DataIn.GetShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_KickPlayer();
        }
    }
}
