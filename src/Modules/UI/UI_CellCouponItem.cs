using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A blind box coupon: its reduction, the spending it needs and its last day; a click makes
    /// it the purchase's coupon (or drops it when it already is).
    /// </summary>
    public class UI_CellCouponItem : MonoBehaviour
    {
        [SerializeField] private UILabel m_LabelReduction;
        [SerializeField] private UILabel m_LabelSatisfy;
        [SerializeField] private UILabel m_LabelEndDate;
        [SerializeField] private GameObject m_ObjSelect;

        private Item_t_blindbox_coupon m_Config;
        private UI_BlindBoxBuyWnd m_Wnd;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = ClickSelf;
        }

        public void Show(Item_t_blindbox_coupon config, UI_BlindBoxBuyWnd wnd)
        {
            m_Config = config;
            m_Wnd = wnd;
            m_LabelReduction.text = config.f_ReductionAmount.ToString();
            m_LabelSatisfy.text = string.Format(Localization.Get("满{0}可用"), config.f_SatisfyAmount);
            m_LabelEndDate.text = config.f_EndDate;
            m_ObjSelect.SetActive(wnd.CurrSelectCouponID == config.f_CouponID);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void ClickSelf(GameObject go)
        {
            m_Wnd.CurrSelectCouponID = m_Wnd.CurrSelectCouponID == m_Config.f_CouponID ? 0 : m_Config.f_CouponID;
            m_Wnd.GetPanelCoupon.cachedGameObject.SetActive(false);
            m_Wnd.RefreshUI();
        }
    }
}
