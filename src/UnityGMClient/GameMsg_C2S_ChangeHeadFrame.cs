namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeHeadFrame : GameMsgBase
    {
        public uint m_nHeadFrame;

        public GameMsg_C2S_ChangeHeadFrame() : base(GameMsgType.MSG_C2S_ChangeHeadFrame)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nHeadFrame);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHeadFrame = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeHeadFrame();
        }
    }
}
