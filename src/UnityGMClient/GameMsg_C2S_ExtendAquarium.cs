namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ExtendAquarium : GameMsgBase
    {
        public byte m_nCapacity;

        public GameMsg_C2S_ExtendAquarium() : base(GameMsgType.MSG_C2S_ExtendAquarium)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nCapacity);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCapacity = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ExtendAquarium();
        }
    }
}
