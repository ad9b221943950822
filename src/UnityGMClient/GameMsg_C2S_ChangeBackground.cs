namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeBackground : GameMsgBase
    {
        public uint m_nBackground;

        public GameMsg_C2S_ChangeBackground() : base(GameMsgType.MSG_C2S_ChangeBackground)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBackground);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBackground = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeBackground();
        }
    }
}
