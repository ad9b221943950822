namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_HomePurchaseShopItemRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nItemID;
        public uint m_nCount;

        public GameMsg_S2C_HomePurchaseShopItemRes() : base(GameMsgType.MSG_S2C_HomePurchaseShopItemRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nItemID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HomePurchaseShopItemRes();
        }
    }
}
