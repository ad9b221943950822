/*
 * Confirmation dialog opened by the "ShowMsgBoxAccept" message with a title, a body and three
 * optional callbacks for OK, cancel and close. Each show replaces the stored callbacks. Each
 * button hides the dialog and then runs its callback if one is set. An empty title becomes the
 * localized "Hint", and the body is wrapped in dark-gray color markup.
 */
using Common.Messenger;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public class UI_MessageBoxAcceptWnd : MonoBehaviour
    {
        [SerializeField]
        GameObject m_Root;
        [SerializeField]
        GameObject m_BtnOK;
        [SerializeField]
        GameObject m_BtnCancel;
        [SerializeField]
        GameObject m_Close;

        [SerializeField]
        UILabel m_Content;
        [SerializeField]
        UILabel m_Tip;

        Callback m_OKCallBack;
        Callback m_CancelCallBack;
        Callback m_CloseCallBack;

        /// <summary>
        /// Colored text markup: {0} receives the content, and "[-]" ends the color.
        /// </summary>
        const string m_FontColor = "[505050]{0}[-]"; // 黑色

        private void Awake()
        {
            m_Root.SetActive(false);

            UIEventListener.Get(m_BtnOK).onClick = ClickOK;
            UIEventListener.Get(m_BtnCancel).onClick = ClickCancel;
            UIEventListener.Get(m_Close).onClick = ClickCloseBtn;

            Messenger<string, string, Callback, Callback, Callback>.AddListener("ShowMsgBoxAccept", ShowMessageBox);
         }

        private void OnDestroy()
        {
            Messenger<string, string, Callback, Callback, Callback>.RemoveListener("ShowMsgBoxAccept", ShowMessageBox);
        }

        void ShowMessageBox(string tip, string content, Callback ok, Callback cancel, Callback close)
        {
            // Old callbacks are dropped first, so a null argument never leaves a callback from an
            // earlier show.
            CleanCallBack();

            m_OKCallBack = ok;
            m_CancelCallBack = cancel;
            m_CloseCallBack = close;

            if (string.IsNullOrEmpty(tip))
            {
                m_Tip.text = Localization.Get("Hint");
            }
            else
            {
                m_Tip.text = tip;
            }
            m_Content.text = string.Format(m_FontColor, content);

            m_Root.SetActive(true);
        }

        void CleanCallBack()
        {
            m_OKCallBack = null;
            m_CancelCallBack = null;
            m_CloseCallBack = null;
        }

        void ClickOK(GameObject go)
        {
            // The dialog is hidden before the callback runs, so a callback that opens another box
            // through ShowMessageBox stays visible instead of being hidden right after. The same
            // order holds for the other two buttons. Callbacks are not cleared after a click and
            // remain stored until the next show.
            m_Root.SetActive(false);

            if (null != m_OKCallBack)
            {
                m_OKCallBack();
            }
        }

        void ClickCancel(GameObject go)
        {
            m_Root.SetActive(false);

            if (null != m_CancelCallBack)
            {
                m_CancelCallBack();
            }
        }

        void ClickCloseBtn(GameObject go)
        {
            m_Root.SetActive(false);

            if (null != m_CloseCallBack)
            {
                m_CloseCallBack();
            }
        }
    }
}
