/*
 * A logout confirmation window opened over the personal info window. Close and cancel only close
 * it, and the logout button acts only when the confirmation toggle is checked. In that case it
 * asks the SDK manager to delete the account if GameDefine.ISOpenDelAccount is set, and otherwise
 * shows a localized OK-only message box. The window stays open in both cases.
 */
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_LogoutWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_cancel;
        [SerializeField]
        private GameObject m_logout;

        [SerializeField]
        private UITextureEx m_bg;
        [SerializeField]
        private GameObject BtnClose;
        [SerializeField]
        UIToggle toggleO1;
        public static void Create()
        {
           
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_acount_logout, UIFlag.none, false, null, UIFlag.none);
        }
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_acount_logout;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            m_bg.SetMainTexture("CommonTex/", "panel_bg_new");

            UIEventListener.Get(this.BtnClose).onClick = this.OnCloseClick;
            UIEventListener.Get(this.m_logout).onClick = this.OnCloseLogout;
            UIEventListener.Get(this.m_cancel).onClick = this.OnCloseCancel;
        }
        protected override void Awake()
        {
            base.Awake();
            // The toggle starts unchecked on each new instance, so the player must tick it before
            // the logout button does anything.
            toggleO1.startsActive = false;
        }
        private void OnCloseCancel(GameObject go)
        {
            Close();
        }
        private void OnCloseLogout(GameObject go)
        {
             // While the toggle is unchecked, the logout button does nothing.
             if(toggleO1.value)
            {
                if (GameDefine.ISOpenDelAccount)
                {
                    DraritoSDKManager.Singleton.DeleteSDKAccount();

                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(global::Localization.Get("账号注销异常，请联系管理员"));
                }
            }
        }
        private void OnCloseClick(GameObject go)
        {
            Close();
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null)
            {
                return;
            }
        }
    }
}
