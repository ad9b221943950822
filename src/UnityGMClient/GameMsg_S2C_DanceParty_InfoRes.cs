namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the role's dance ball state; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_InfoRes : GameMsgBase
    {
        public DancePartyInfo m_party = new DancePartyInfo();

        public GameMsg_S2C_DanceParty_InfoRes() : base(GameMsgType.MSG_S2C_DanceParty_InfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_party.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_party = new DancePartyInfo();
            m_party.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_InfoRes();
        }
    }
}
