using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The window for reporting a player (ui_report): its data is the ChatParam of the player, and
    /// its title the param's extraTitle with the player's name, where one is given.
    /// </summary>
    public class UI_ReportWnd : UIWndBase
    {
        [SerializeField] private GameObject btnClose;
        [SerializeField] private UILabel lblTitle;

        public static void Create(ChatParam param, UIFlag preFlag)
        {
            UIManager.ShowUISync(UIFlag.ui_report, preFlag, param);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_report;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ChatParam param = (ChatParam)wndData.ExData;
            if (!string.IsNullOrEmpty(param.extraTitle))
            {
                lblTitle.text = string.Format(param.extraTitle, param.m_Name);
            }
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
