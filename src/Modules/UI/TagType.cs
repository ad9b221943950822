namespace Modules.UI
{
    /// <summary>
    /// The magic shop's tabs: its menu, crafting and DIY dyeing.
    /// </summary>
    public enum TagType
    {
        None = 0,
        Synthesis = 1,
        DIY = 2,
    }
}
