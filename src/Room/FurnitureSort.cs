namespace Room
{
    /// <summary>
    /// The order of a home furniture list.
    /// </summary>
    public enum FurnitureSort
    {
        Default,
        Up,
        Down,
    }
}
