namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the parachute jumps left today, or (m_bBegin) begins a jump; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_Parachuting : GameMsgBase
    {
        public bool m_bBegin;

        public GameMsg_C2S_WorldTour_Parachuting() : base(GameMsgType.MSG_C2S_WorldTour_Parachuting)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bBegin);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bBegin = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_Parachuting();
        }
    }
}
