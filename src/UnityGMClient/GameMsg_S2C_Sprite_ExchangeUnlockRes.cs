namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success; the entry unlocked follows.
    /// </summary>
    public class GameMsg_S2C_Sprite_ExchangeUnlockRes : GameMsgBase
    {
        public uint m_nRes;
        public ushort m_nExchangeID;

        public GameMsg_S2C_Sprite_ExchangeUnlockRes() : base(GameMsgType.MSG_S2C_Sprite_ExchangeUnlockRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutUShort(m_nExchangeID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nExchangeID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_ExchangeUnlockRes();
        }
    }
}
