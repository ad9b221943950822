namespace ClientData
{
    /// <summary>
    /// A star's kind on the star plate (f_StarType of the star's row).
    /// </summary>
    public enum StarPointType
    {
        eSmall = 1,
        eBig = 2,
    }
}
