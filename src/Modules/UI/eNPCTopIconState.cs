namespace Modules.UI
{
    /// <summary>
    /// The sign over an NPC's head: none, an exclamation mark, or a question mark.
    /// </summary>
    public enum eNPCTopIconState
    {
        none = 0,
        Exclamationmark = 1,
        Questionmark = 2,
    }
}
