namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the result of an exchange in a shop of the world tour; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_ExchangeRes : GameMsgBase
    {
        public uint m_nResult;
        public byte m_nType;
        public uint m_nExchangeID;

        public GameMsg_S2C_WorldTour_ExchangeRes() : base(GameMsgType.MSG_S2C_WorldTour_ExchangeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nExchangeID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_nType = DataIn.GetByte();
            m_nExchangeID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_ExchangeRes();
        }
    }
}
