using UnityEngine;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// The notice shown over the login screen: the notice's title and text, and a close button.
    /// </summary>
    public class UI_NoticeWnd_New : UIWndBase
    {
        [SerializeField]
        private UILabel m_LabelTitle;
        [SerializeField]
        private UILabel m_LabelContent;
        [SerializeField]
        private GameObject m_ButtonClose;

        /// <summary>Shown and ready, so that it can be closed.</summary>
        public bool IsShow
        {
            get { return IsShowing && ReadyShow; }
        }

        public static void Create()
        {
            // As the older notice: only over the login screen.
            if (!UIManager.IsUIShowing(UIFlag.ui_login))
            {
                return;
            }
            UIManager.ShowUISync(UIFlag.ui_login, UIFlag.ui_notice_new);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_notice_new;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_ButtonClose).onClick = go => CloseClick();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_LabelTitle.text = ClientNotice.Singleton.titleUp;
            m_LabelContent.text = ClientNotice.Singleton.content;
        }

        public void CloseClick()
        {
            UIManager.HideUIWnd(UIID);
        }
    }
}
