namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeTheme : GameMsgBase
    {
        public uint m_nTheme;

        public GameMsg_C2S_ChangeTheme() : base(GameMsgType.MSG_C2S_ChangeTheme)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTheme);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTheme = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeTheme();
        }
    }
}
