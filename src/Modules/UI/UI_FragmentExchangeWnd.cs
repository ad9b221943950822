using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 碎片兑换: the world tour's exchange of jigsaw fragments, opened from an NPC's menu.
    /// </summary>
    public class UI_FragmentExchangeWnd : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_travel_world, UIFlag.ui_fragment_exchange);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_fragment_exchange;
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
