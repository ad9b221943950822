namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ActivityCarnivalInfoRes : GameMsgBase
    {
        public bool m_bOpen;

        public GameMsg_S2C_ActivityCarnivalInfoRes() : base(GameMsgType.MSG_S2C_ActivityCarnivalInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bOpen);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bOpen = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ActivityCarnivalInfoRes();
        }
    }
}
