namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: how many times the sports meeting's reward is raised.
    /// </summary>
    public class GameMsg_C2S_Sprite_SportsBetting : GameMsgBase
    {
        public byte m_nTimes;

        public GameMsg_C2S_Sprite_SportsBetting() : base(GameMsgType.MSG_C2S_Sprite_SportsBetting)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nTimes);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTimes = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_SportsBetting();
        }
    }
}
