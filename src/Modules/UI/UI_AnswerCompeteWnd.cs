/*
 * Answer compete window, opened by Create in the ui_entertainment_war group and identified by
 * ui_answer_compete in SetWndFlag. The back button, its only wired control, closes the window.
 */
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_AnswerCompeteWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_backBtn;
        [SerializeField]
        private UITexture m_bg;
        [SerializeField]
        private UITexture m_hintImage;
        [SerializeField]
        private UILabel m_hintLabel;
        [SerializeField]
        private UILabel m_remainLabel;
        [SerializeField]
        private GameObject m_matchingBtn;
        [SerializeField]
        private GameObject m_rewardBtn;

        private ImageAssetItem m_bgAssetImage;
        private ImageAssetItem m_HintAssetImage;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_entertainment_war, UIFlag.ui_answer_compete);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_answer_compete;
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Plain assignment on every show replaces the earlier handler, so repeated shows never
            // stack extra Close calls.
            UIEventListener.Get(m_backBtn).onClick = (go) =>
            {
                Close();
            };
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

    }
}
