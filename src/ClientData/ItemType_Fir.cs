namespace ClientData
{
    /// <summary>
    /// The preview screens' name for an item's first type (its f_Type1, Item_1stType).
    /// </summary>
    public enum ItemType_Fir : byte
    {
        Cloth = Item_1stType.Cloth,
    }
}
