namespace ClientData
{
    /// <summary>
    /// One head frame of the frame picker: its item and frame config, whether the player has it,
    /// or the default frame (which has no config).
    /// </summary>
    public class HeadFramData
    {
        public Item_t_item m_ItemConfig;
        public Item_t_Headframe m_HeadframeConfig;
        public int m_Have;
        public bool isDefault;
    }
}
