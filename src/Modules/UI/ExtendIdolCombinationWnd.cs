namespace Modules.UI
{
    /// <summary>
    /// What a caller hands the idol windows when it opens them: the window it came from, so that
    /// the idol window can hide that window while it is open and bring it back on close.
    /// </summary>
    public class ExtendIdolCombinationWnd
    {
        public UIFlag preWnd = UIFlag.none;
    }
}
