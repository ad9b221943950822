/// <summary>
/// The tags that objects of the scenes carry, as the code compares them.
/// </summary>
public static class TagName
{
    /// <summary>A button of the VOS dance's notes.</summary>
    public const string VOSBtn = "VOSBtn";
}
