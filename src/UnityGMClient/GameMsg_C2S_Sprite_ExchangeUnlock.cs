namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the exchange entry unlocked.
    /// </summary>
    public class GameMsg_C2S_Sprite_ExchangeUnlock : GameMsgBase
    {
        public ushort m_nExchangeID;

        public GameMsg_C2S_Sprite_ExchangeUnlock() : base(GameMsgType.MSG_C2S_Sprite_ExchangeUnlock)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nExchangeID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_ExchangeUnlock();
        }
    }
}
