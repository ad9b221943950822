namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeMood : GameMsgBase
    {
        public byte m_nMood;

        public GameMsg_C2S_ChangeMood() : base(GameMsgType.MSG_C2S_ChangeMood)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nMood);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMood = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeMood();
        }
    }
}
