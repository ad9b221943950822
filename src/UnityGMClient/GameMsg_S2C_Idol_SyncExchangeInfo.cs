namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the idol shop's state, at login and after a refresh (m_nMsgCode
    /// 0 when the refresh went through); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Idol_SyncExchangeInfo : GameMsgBase
    {
        public uint m_nMsgCode;
        public IdolExchangeInfo m_info = new IdolExchangeInfo();

        public GameMsg_S2C_Idol_SyncExchangeInfo() : base(GameMsgType.MSG_S2C_Idol_SyncExchangeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            m_info.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_info = new IdolExchangeInfo();
            m_info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_SyncExchangeInfo();
        }
    }
}
