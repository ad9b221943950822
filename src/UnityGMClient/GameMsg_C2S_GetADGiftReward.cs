namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetADGiftReward : GameMsgBase
    {
        public uint m_nGiftAD;

        public GameMsg_C2S_GetADGiftReward() : base(GameMsgType.MSG_C2S_GetADGiftReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGiftAD);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGiftAD = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetADGiftReward();
        }
    }
}
