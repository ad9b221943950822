namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BabyFeedRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nBabyID;
        public uint m_nTotalValue;
        public byte m_nStage;

        public GameMsg_S2C_BabyFeedRes() : base(GameMsgType.MSG_S2C_BabyFeedRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nBabyID);
            DataOut.PutUInt(m_nTotalValue);
            DataOut.PutByte(m_nStage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nBabyID = DataIn.GetUInt();
            m_nTotalValue = DataIn.GetUInt();
            m_nStage = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BabyFeedRes();
        }
    }
}
