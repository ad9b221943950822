namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BlindBoxUseLucky : GameMsgBase
    {
        public ushort m_nSeriesID;
        public int m_nCount;

        public GameMsg_C2S_BlindBoxUseLucky() : base(GameMsgType.MSG_C2S_BlindBoxUseLucky)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSeriesID);
            DataOut.PutInt(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSeriesID = DataIn.GetUShort();
            m_nCount = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BlindBoxUseLucky();
        }
    }
}
