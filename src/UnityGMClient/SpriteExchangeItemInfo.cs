namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// One entry of the spirit exchange's list: the item given, its price, whether its slot is
    /// unlocked and what unlocking costs, and whether it can still be taken. Its fields travel in
    /// the order declared.
    /// </summary>
    public class SpriteExchangeItemInfo
    {
        public ushort m_nExchangeID;
        public RewardItemElem m_item = new RewardItemElem();
        public uint m_nPrice;
        public bool m_bUnlock;
        public uint m_nUnlockPrice;
        public bool m_bValid;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nExchangeID);
            m_item.doEncode(DataOut);
            DataOut.PutUInt(m_nPrice);
            DataOut.PutBool(m_bUnlock);
            DataOut.PutUInt(m_nUnlockPrice);
            DataOut.PutBool(m_bValid);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUShort();
            m_item.doDecode(DataIn);
            m_nPrice = DataIn.GetUInt();
            m_bUnlock = DataIn.GetBool();
            m_nUnlockPrice = DataIn.GetUInt();
            m_bValid = DataIn.GetBool();
            return true;
        }
    }
}
