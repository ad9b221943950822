namespace Modules.UI
{
    /// <summary>
    /// The main window inside a courtyard: what it is opened with.
    /// </summary>
    public class UI_CourtyardInternalMainWnd
    {
        /// <summary>
        /// HideUi: the window opens with its controls hidden.
        /// </summary>
        public class Payload
        {
            public bool HideUi;
        }
    }
}
