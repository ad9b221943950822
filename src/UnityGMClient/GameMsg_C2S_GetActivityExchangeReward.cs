namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: an exchange of an activity, count times.
    /// </summary>
    public class GameMsg_C2S_GetActivityExchangeReward : GameMsgBase
    {
        public ushort m_nType;
        public ushort m_nID;
        public byte m_nCount;

        public GameMsg_C2S_GetActivityExchangeReward() : base(GameMsgType.MSG_C2S_GetActivityExchangeReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nType);
            DataOut.PutUShort(m_nID);
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetUShort();
            m_nID = DataIn.GetUShort();
            m_nCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetActivityExchangeReward();
        }
    }
}
