namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BlindBoxUseLuckyRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public int m_nCount;
        public int m_nStyleID;

        public GameMsg_S2C_BlindBoxUseLuckyRes() : base(GameMsgType.MSG_S2C_BlindBoxUseLuckyRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutInt(m_nCount);
            DataOut.PutInt(m_nStyleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nCount = DataIn.GetInt();
            m_nStyleID = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BlindBoxUseLuckyRes();
        }
    }
}
