namespace UnityGMClient
{
    using ClientData;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class DBBabyItem
    {
        public long m_nID;
        public uint m_nType;
        public uint m_nCount;
        public uint m_nExpiredTime;
        public uint m_nOwnerID;
        public uint m_nEquipBabyID;

        private ClientItemData m_ItemData;

        public DBBabyItem()
        {
        }

        /// <summary>
        /// A prop of the general bag shown among the baby's items.
        /// </summary>
        public DBBabyItem(ClientItemData itemData)
        {
            m_nID = itemData.SingleID;
            m_nType = itemData.ItemID;
            m_nCount = itemData.Count;
            m_nExpiredTime = (uint)itemData.ExpiredTime;
            m_ItemData = itemData;
        }

        /// <summary>
        /// The item as the bag shows it, made from the fields once they are read.
        /// </summary>
        public ClientItemData ItemData
        {
            get
            {
                if (m_ItemData == null)
                {
                    m_ItemData = ClientItemData.CreateItem(this);
                }
                return m_ItemData;
            }
        }

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nID);
            DataOut.PutUInt(m_nType);
            DataOut.PutUInt(m_nCount);
            DataOut.PutUInt(m_nExpiredTime);
            DataOut.PutUInt(m_nOwnerID);
            DataOut.PutUInt(m_nEquipBabyID);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetLong();
            m_nType = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            m_nExpiredTime = DataIn.GetUInt();
            m_nOwnerID = DataIn.GetUInt();
            m_nEquipBabyID = DataIn.GetUInt();
            return true;
        }
    }
}
