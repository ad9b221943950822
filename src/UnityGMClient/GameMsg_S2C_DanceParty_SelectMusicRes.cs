namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_SelectMusicRes : GameMsgBase
    {
        public bool m_bTimeOut;

        public GameMsg_S2C_DanceParty_SelectMusicRes() : base(GameMsgType.MSG_S2C_DanceParty_SelectMusicRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bTimeOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bTimeOut = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_SelectMusicRes();
        }
    }
}
