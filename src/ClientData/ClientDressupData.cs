namespace ClientData
{
    /// <summary>
    /// A profile theme or background: the default ones (id 0) or a dress-up item, which the
    /// player has when it is in the bag.
    /// </summary>
    public class ClientDressupData
    {
        public uint ItemID;
        public DataType DataType;
        public Item_t_item ItemConfig;
        public Item_t_Dressup DressupConfig;

        private bool m_Have;

        /// <summary>
        /// Once set (a cell that finds the item bought), it stays had.
        /// </summary>
        public bool Have
        {
            get
            {
                return m_Have || DataType == DataType.DefaultBg || DataType == DataType.DefaultTheme
                    || ClientItem.Singleton.GetItemAllCount(ItemID) > 0;
            }
            set { m_Have = value; }
        }

        public static ClientDressupData CreateDressup(uint itemID, DataType type)
        {
            ClientDressupData data = new ClientDressupData();
            data.ItemID = itemID;
            data.DataType = type;
            if (itemID != 0)
            {
                data.ItemConfig = Config_t_item.Singleton.GetConfig(itemID);
                data.DressupConfig = Config_t_Dressup.Singleton.GetConfig(itemID);
            }
            return data;
        }
    }
}
