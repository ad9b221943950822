using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The account panel's preview of what binding the account gives; its close button shuts it.
    /// </summary>
    public class UI_AccountBinding_RewardPerviewWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_BtnClose;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_accountbinding_rewardperviewwnd, UIFlag.none, false, null, UIFlag.none);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_accountbinding_rewardperviewwnd;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
