namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: why the player could not be put out of the room; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_KickPlayerFail : GameMsgBase
    {
        public EKickPlayerRes m_nResult;

        public GameMsg_S2C_KickPlayerFail() : base(GameMsgType.MSG_S2C_KickPlayerFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = (EKickPlayerRes)DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_KickPlayerFail();
        }
    }
}
