/*
 * Displays one reward entry: icon, count and an optional maturity label, filled in from a
 * RewardItemElem. A tip button opens the item-info window for a ClientItemData created from the
 * same item ID.
 */
using UnityEngine;
using Common;

namespace Modules.UI
{
    public class UI_Cell_ItemReward : MonoBehaviour
    {
        [SerializeField] private GameObject m_BtnTip;
        [SerializeField] private UILabel m_LabelMature;
        [SerializeField] private UILabel m_LabelCount;
        [SerializeField] private UITextureEx m_TxItemIcon;
        /// <summary>
        /// When set, the count is shown as "x3" rather than "3".
        /// </summary>
        [SerializeField] private bool m_CountPreX;

        private GameObject m_Obj;
        protected UnityGMClient.RewardItemElem rewardItem;
        protected ClientData.ClientItemData clientItemData;

        protected GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        void Awake()
        {
            // The tip handler is bound before the subclass hook runs, so overrides of OnInitAwake
            // can rely on it being in place.
            UIEventListener.Get(m_BtnTip).onClick = ClickBtnTip;
            OnInitAwake();
        }

        protected virtual void OnInitAwake()
        {

        }

        public void ShowUI(UnityGMClient.RewardItemElem elem)
        {
            rewardItem = elem;
            // The item data is created here and kept so the tip button can pass it to the
            // item-info window later.
            clientItemData = ClientData.ClientItemData.CreateItem(rewardItem.m_nItemID);
            m_LabelCount.text = m_CountPreX ? string.Format("x{0}", elem.m_nCount) : elem.m_nCount.ToString();
            if (m_LabelMature != null)
            {
                m_LabelMature.text = CommonFunc.GetMatureDaysStr(elem.m_nMatune);
            }
            m_TxItemIcon.SetIconTexture(elem.m_nItemID);
            cachedGameObject.SetActive(true);
        }

        public void HideUI()
        {
            cachedGameObject.SetActive(false);
        }
        void ClickBtnTip(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, clientItemData);
        }
    }

}
