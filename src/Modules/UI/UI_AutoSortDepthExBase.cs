using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// An auto-sorted window with a confirm and a close button; it fills itself in OnShowWndEx.
    /// </summary>
    public abstract class UI_AutoSortDepthExBase : UI_AutoSortDepthWnd
    {
        [SerializeField]
        protected GameObject m_BtnConfirm;
        [SerializeField]
        protected GameObject m_BtnClose;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            if (m_BtnConfirm != null)
                UIEventListener.Get(m_BtnConfirm).onClick = OnClickConfirm;
            if (m_BtnClose != null)
                UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            OnShowWndEx(wndData);
        }

        protected abstract void OnShowWndEx(UIWndData wndData);

        protected virtual void OnClickConfirm(GameObject go)
        {
        }

        protected virtual void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
