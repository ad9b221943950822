namespace Modules.UI
{
    /// <summary>
    /// The courtyard's task window (ui_courtyard/ui_courtyard_task), whose cells
    /// (UI_Cell_CourtyardTask) each load a quest in a task style.
    /// </summary>
    public class UI_CourtyardTaskWnd : UIWndBase
    {
        /// <summary>The style a task cell is loaded in; no caller names its values.</summary>
        public enum TaskStyle
        {
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_task;
        }
    }
}
