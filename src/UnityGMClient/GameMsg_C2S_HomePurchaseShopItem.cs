namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: goods of the courtyard shop (t_home_purchase) bought count times.
    /// </summary>
    public class GameMsg_C2S_HomePurchaseShopItem : GameMsgBase
    {
        public uint m_nItemID;
        public uint m_nCount;

        public GameMsg_C2S_HomePurchaseShopItem() : base(GameMsgType.MSG_C2S_HomePurchaseShopItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_HomePurchaseShopItem();
        }
    }
}
