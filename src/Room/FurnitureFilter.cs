namespace Room
{
    /// <summary>
    /// Which furniture a home list shows.
    /// </summary>
    public enum FurnitureFilter
    {
        CanUse,
        CanBuy,
        CanNotBuy,
        Unlock,
    }
}
