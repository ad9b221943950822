namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the exchanges made in an activity.
    /// </summary>
    public class GameMsg_C2S_GetActivityExchangeInfo : GameMsgBase
    {
        public uint m_nType;

        public GameMsg_C2S_GetActivityExchangeInfo() : base(GameMsgType.MSG_C2S_GetActivityExchangeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetActivityExchangeInfo();
        }
    }
}
