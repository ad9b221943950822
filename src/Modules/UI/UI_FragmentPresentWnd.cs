using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 碎片赠送: the world tour's giving of jigsaw fragments to friends, opened from an NPC's menu.
    /// </summary>
    public class UI_FragmentPresentWnd : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_travel_world, UIFlag.ui_fragment_present);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_fragment_present;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = OnClickCloseBtn;
        }

        private void OnClickCloseBtn(GameObject go)
        {
            Close();
        }
    }
}
