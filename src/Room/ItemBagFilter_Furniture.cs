namespace Room
{
    /// <summary>
    /// The furniture tabs of the bag and the synthesis shop, numbered as ItemBagFilter_Special.
    /// </summary>
    public enum ItemBagFilter_Furniture : byte
    {
        Min = 0,

        All = 1,
        WallCecoration = 2,
        Furniture = 3,
        TablesChairs = 4,
        Electrical = 5,
        Bath = 6,
        Kitchenware = 7,
        Decorations = 8,
        Other = 9,
        Max
    }
}
