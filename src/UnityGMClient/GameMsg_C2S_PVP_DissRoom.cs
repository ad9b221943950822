namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the leader breaks the team up; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_PVP_DissRoom : GameMsgBase
    {
        public bool m_bForce;

        public GameMsg_C2S_PVP_DissRoom() : base(GameMsgType.MSG_C2S_PVP_DissRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bForce);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bForce = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_PVP_DissRoom();
        }
    }
}
