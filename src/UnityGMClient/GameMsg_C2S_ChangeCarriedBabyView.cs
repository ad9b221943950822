namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: shows the room through the carried baby's eyes, or the player's again; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeCarriedBabyView : GameMsgBase
    {
        public bool m_bBabyView;

        public GameMsg_C2S_ChangeCarriedBabyView() : base(GameMsgType.MSG_C2S_ChangeCarriedBabyView)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bBabyView);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bBabyView = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeCarriedBabyView();
        }
    }
}
