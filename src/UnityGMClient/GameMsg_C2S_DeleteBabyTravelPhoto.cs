namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DeleteBabyTravelPhoto : GameMsgBase
    {
        public uint m_nPhotoID;

        public GameMsg_C2S_DeleteBabyTravelPhoto() : base(GameMsgType.MSG_C2S_DeleteBabyTravelPhoto)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPhotoID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nPhotoID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DeleteBabyTravelPhoto();
        }
    }
}
