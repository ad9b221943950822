namespace ClientData
{
    /// <summary>
    /// One entry of the spirit exchange's list as the server sends it: the item given and how
    /// many, its price, whether its slot is unlocked (and what unlocking costs), and whether it
    /// can still be exchanged.
    /// </summary>
    public class ClientSpiritExchangeItem
    {
        public ushort exchangeID;
        public ClientItemData itemData;
        public uint exchangeCount;
        public uint exchangePrice;
        public bool bUnlock;
        public uint unlockPrice;
        public bool bValid;
    }
}
