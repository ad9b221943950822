namespace ClientData
{
    /// <summary>
    /// An item's first type (f_Type1) as the reward screen names it. Coins are a currency here, not
    /// an item of the item table: no item has this first type.
    /// </summary>
    public enum eItemOneType : byte
    {
        ITEMONETYPE_COIN = Item_1stType.Max,
    }
}
