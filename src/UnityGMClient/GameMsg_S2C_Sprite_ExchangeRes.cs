namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. A result of 0 is success;
    /// the entry taken and the item it gave follow.
    /// </summary>
    public class GameMsg_S2C_Sprite_ExchangeRes : GameMsgBase
    {
        public uint m_nRes;
        public ushort m_nExchangeID;
        public RewardItemElem m_reward = new RewardItemElem();

        public GameMsg_S2C_Sprite_ExchangeRes() : base(GameMsgType.MSG_S2C_Sprite_ExchangeRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRes);
            DataOut.PutUShort(m_nExchangeID);
            m_reward.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetUInt();
            m_nExchangeID = DataIn.GetUShort();
            m_reward.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_ExchangeRes();
        }
    }
}
