namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyBreedSpeed : GameMsgBase
    {
        public uint m_nBabyID;

        public GameMsg_C2S_BabyBreedSpeed() : base(GameMsgType.MSG_C2S_BabyBreedSpeed)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBabyID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBabyID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyBreedSpeed();
        }
    }
}
