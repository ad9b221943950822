namespace Modules.UI
{
    /// <summary>
    /// The news flash billboard window; a window opened over it (the wishing well) hides its
    /// objects and shows them again on closing.
    /// </summary>
    public class UI_NewFlashBillboardWnd : UIWndBase
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_newflash_billboard;
        }

        public void Show()
        {
            SetActiveByRoot(true);
        }
    }
}
