using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The idol group window, the group's stage: it leads to the idol road and the compete, and back to the window
    /// it came from (ExtendIdolCombinationWnd), which it hides while it is open. Its applicant
    /// rows (IdolApplyItemCtrl) answer a role's request to join through it.
    /// </summary>
    public class UI_IdolCombinationWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_btnBack;
        [SerializeField]
        private GameObject m_btnRoad;
        [SerializeField]
        private GameObject m_btnCompete;

        private ExtendIdolCombinationWnd m_extend;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_combination;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnBack).onClick = go => Close();
            UIEventListener.Get(m_btnRoad).onClick = OnClickRoad;
            UIEventListener.Get(m_btnCompete).onClick = OnClickCompete;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_extend = wndData != null ? wndData.ExData as ExtendIdolCombinationWnd : null;
            SetPreWndActive(false);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            SetPreWndActive(true);
        }

        private void SetPreWndActive(bool active)
        {
            UIWndBase pre = m_extend != null ? UIManager.GetUIWnd(m_extend.preWnd) : null;
            if (pre != null)
            {
                pre.SetActiveByRoot(active);
            }
        }

        private void OnClickRoad(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_road, UIID, false, new ExtendIdolCombinationWnd { preWnd = UIID });
        }

        /// <summary>
        /// The compete opens over the gather window, its way back (as the world's compete route
        /// does); the gather window's back shows this window again.
        /// </summary>
        private void OnClickCompete(GameObject go)
        {
            CachedGameObject.SetActive(false);
            UIManager.ShowUISync(UIFlag.ui_bulim_gather, UIID);
            UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_compete, UIFlag.ui_bulim_gather);
        }

        public void ReplyApplyHandle(uint roleId, bool isAllow)
        {
            CSingleton<ClientIdol>.Singleton.SendMsgReplyApply(roleId, isAllow);
        }
    }
}
