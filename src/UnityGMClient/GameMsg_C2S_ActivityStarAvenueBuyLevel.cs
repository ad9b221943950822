namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ActivityStarAvenueBuyLevel : GameMsgBase
    {
        public byte m_nIndex;

        public GameMsg_C2S_ActivityStarAvenueBuyLevel() : base(GameMsgType.MSG_C2S_ActivityStarAvenueBuyLevel)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nIndex);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ActivityStarAvenueBuyLevel();
        }
    }
}
