using Common.Messenger;
using Modules.UI;

namespace UI.UILogic
{
    /// <summary>
    /// The message box that the system layer (SDKs, payment) shows: a title, a text, OK, and
    /// Cancel when a cancel callback is given.
    /// </summary>
    public class UI_SystemMessageBoxWnd
    {
        public static void Show(string title, string content, Callback ok, Callback cancel)
        {
            UIMessageMgr.ShowMessageBoxNew(cancel != null ? MsgBoxType.OKAndCancel : MsgBoxType.OK, title, content, ok, cancel);
        }
    }
}
