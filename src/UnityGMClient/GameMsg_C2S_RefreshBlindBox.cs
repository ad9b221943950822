namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RefreshBlindBox : GameMsgBase
    {
        public ushort m_nSeriesID;

        public GameMsg_C2S_RefreshBlindBox() : base(GameMsgType.MSG_C2S_RefreshBlindBox)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSeriesID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSeriesID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RefreshBlindBox();
        }
    }
}
