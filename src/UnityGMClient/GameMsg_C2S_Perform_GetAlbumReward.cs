namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Perform_GetAlbumReward : GameMsgBase
    {
        public short m_nAlbumID;
        public byte m_nIndex;

        public GameMsg_C2S_Perform_GetAlbumReward() : base(GameMsgType.MSG_C2S_Perform_GetAlbumReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nAlbumID);
            DataOut.PutByte(m_nIndex);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAlbumID = DataIn.GetShort();
            m_nIndex = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Perform_GetAlbumReward();
        }
    }
}
