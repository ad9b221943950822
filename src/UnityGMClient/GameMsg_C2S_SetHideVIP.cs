namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_SetHideVIP : GameMsgBase
    {
        public bool m_bHideVIP;

        public GameMsg_C2S_SetHideVIP() : base(GameMsgType.MSG_C2S_SetHideVIP)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bHideVIP);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bHideVIP = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SetHideVIP();
        }
    }
}
