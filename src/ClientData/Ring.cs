namespace ClientData
{
    /// <summary>
    /// A wedding ring of the ring window: its row at the star reached, the highest star it can
    /// reach, whether the player has it and whether it is worn.
    /// </summary>
    public class Ring
    {
        public Item_t_marry_ring data;
        public uint maxStar;
        public bool isOpen;
        public bool isUse;
    }
}
