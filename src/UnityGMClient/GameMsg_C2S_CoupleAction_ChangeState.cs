namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: put a couple action to use or stop it; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CoupleAction_ChangeState : GameMsgBase
    {
        public uint m_nID;
        public bool m_bUsed;

        public GameMsg_C2S_CoupleAction_ChangeState() : base(GameMsgType.MSG_C2S_CoupleAction_ChangeState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nID);
            DataOut.PutBool(m_bUsed);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUInt();
            m_bUsed = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CoupleAction_ChangeState();
        }
    }
}
