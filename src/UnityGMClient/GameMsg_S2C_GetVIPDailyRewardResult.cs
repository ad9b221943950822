namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetVIPDailyRewardResult : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nLastRewardTime;

        public GameMsg_S2C_GetVIPDailyRewardResult() : base(GameMsgType.MSG_S2C_GetVIPDailyRewardResult)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nLastRewardTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nLastRewardTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetVIPDailyRewardResult();
        }
    }
}
