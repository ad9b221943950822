namespace Room
{
    /// <summary>
    /// The tabs of the home's furniture list, in the order they are shown; the Style ones are
    /// the style tabs.
    /// </summary>
    public enum FurnitureShow
    {
        StyleFloor,
        StyleWall,
        StylePos,
        WallCecoration,
        Furniture,
        TablesChairs,
        Electrical,
        Bath,
        Kitchenware,
        Decorations,
        Other,
    }
}
