namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetRankHall : GameMsgBase
    {
        public byte m_nDetailType;

        public GameMsg_C2S_GetRankHall() : base(GameMsgType.MSG_C2S_GetRankHall)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nDetailType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDetailType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetRankHall();
        }
    }
}
