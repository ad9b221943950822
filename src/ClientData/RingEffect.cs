namespace ClientData
{
    /// <summary>
    /// A ring effect of the ring window: its row, whether the couple's stars have opened it and
    /// whether it is worn.
    /// </summary>
    public class RingEffect
    {
        public Item_t_marry_ring_effect data;
        public bool isOpen;
        public bool isUse;
    }
}
