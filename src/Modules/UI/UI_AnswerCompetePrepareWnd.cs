/*
 * Preparation window for the answer compete mode. Create opens it in the ui_entertainment_war
 * group, and SetWndFlag gives it the ui_answer_compete_prepare id. Its only wired control is the
 * back button, which closes the window.
 */
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_AnswerCompetePrepareWnd : UIWndBase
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
            UIManager.ShowUISync(UIFlag.ui_entertainment_war, UIFlag.ui_answer_compete_prepare);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_answer_compete_prepare;
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Assigned with = on each show, so showing the window again replaces the handler
            // rather than adding a second close call.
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
