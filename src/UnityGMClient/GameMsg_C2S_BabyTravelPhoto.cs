namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BabyTravelPhoto : GameMsgBase
    {
        public byte m_nPage;
        public byte m_nCount;

        public GameMsg_C2S_BabyTravelPhoto() : base(GameMsgType.MSG_C2S_BabyTravelPhoto)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPage);
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPage = DataIn.GetByte();
            m_nCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BabyTravelPhoto();
        }
    }
}
