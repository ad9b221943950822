namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the player's master's house (its id 0 when in none); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Master_InfoRes : GameMsgBase
    {
        public MasterInfo m_MasterInfo = new MasterInfo();

        public GameMsg_S2C_Master_InfoRes() : base(GameMsgType.MSG_S2C_Master_InfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_MasterInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MasterInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Master_InfoRes();
        }
    }
}
