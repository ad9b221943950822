namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a player invites the player into their family; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_RecvFamilyApplication : GameMsgBase
    {
        public BasePlayerInfo m_Applicant = new BasePlayerInfo();

        public GameMsg_S2C_RecvFamilyApplication() : base(GameMsgType.MSG_S2C_RecvFamilyApplication)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_Applicant.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Applicant.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RecvFamilyApplication();
        }
    }
}
