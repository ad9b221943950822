namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the role's current meet (its state, quest and the matched role); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Meet_Sync : GameMsgBase
    {
        public MeetInfo m_info = new MeetInfo();

        public GameMsg_S2C_Meet_Sync() : base(GameMsgType.MSG_S2C_Meet_Sync)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_info.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_info = new MeetInfo();
            m_info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Meet_Sync();
        }
    }
}
