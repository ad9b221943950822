namespace ClientData
{
    /// <summary>
    /// What the courtyard shop still sells of one of its goods: whether it has a purchase limit,
    /// and how many more may be bought under it.
    /// </summary>
    public class CourtyardPurchaseInfo
    {
        public bool HasLimit;
        public uint CanBuyCount;
    }
}
