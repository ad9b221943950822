using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A popup with OK and cancel buttons and a close button at the top. Each button closes the
    /// popup unless the popup overrides what it does.
    /// </summary>
    public abstract class UI_PopupWnd : UIWndBase
    {
        [SerializeField]
        protected GameObject m_BtnOk;
        [SerializeField]
        protected GameObject m_BtnCancel;
        [SerializeField]
        protected GameObject m_BtnTopClose;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            if (m_BtnOk != null)
                UIEventListener.Get(m_BtnOk).onClick = OnClickBtnOk;
            if (m_BtnCancel != null)
                UIEventListener.Get(m_BtnCancel).onClick = OnClickCannel;
            if (m_BtnTopClose != null)
                UIEventListener.Get(m_BtnTopClose).onClick = OnClickBtnTopClose;
        }

        protected virtual void OnClickBtnOk(GameObject go)
        {
            CloseWnd();
        }

        protected virtual void OnClickCannel(GameObject go)
        {
            CloseWnd();
        }

        protected virtual void OnClickBtnTopClose(GameObject go)
        {
            CloseWnd();
        }
    }
}
