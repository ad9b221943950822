namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BeautifyExchangeRes : GameMsgBase
    {
        public byte m_nResult;
        public ushort m_nExchangeID;

        public GameMsg_S2C_BeautifyExchangeRes() : base(GameMsgType.MSG_S2C_BeautifyExchangeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nResult);
            DataOut.PutUShort(m_nExchangeID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            m_nExchangeID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BeautifyExchangeRes();
        }
    }
}
