using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The casual battle's card-flip reward window (ui_casual_battle/ui_match_rewardcard), opened
    /// from the settlement while flips are left today.
    /// </summary>
    public class UI_Match_RewardWnd : UIWndBase
    {
        [SerializeField] private GameObject btnClose;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_match_rewardcard, UIFlag.none, false, null);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_match_rewardcard;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
