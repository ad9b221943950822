namespace Modules.UI
{
    /// <summary>
    /// What a window is shown with: the window that opened it (where it goes back to) and the
    /// caller's extra data, which each window casts back to the type its Create passes.
    /// </summary>
    public class UIWndData
    {
        public UIFlag PreUIID = UIFlag.none;
        public object ExData;

        public UIWndData(UIFlag preUIID, object exData)
        {
            PreUIID = preUIID;
            ExData = exData;
        }
    }
}
