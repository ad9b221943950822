namespace ClientData
{
    /// <summary>
    /// One stack of the courtyard warehouse: an item, how many (at most one stack's worth), its
    /// place in the warehouse's order and its position in the shown list.
    /// </summary>
    public class HomeHouseData
    {
        public uint itemID;
        public uint count;
        public uint m_sortID;
        public int time;
        public int indexID;
    }
}
