/*
 * Shows one read-only item cell in a gift's item-info list. InitUI activates the cell and chooses
 * the tip-button sprite by whether the item is equipment. It hides the tip button for
 * common-currency items, fills the count and maturity labels, and loads the item icon
 * asynchronously. HideUI and OnDestroy release that icon through ClearTxIcon. Clicking the tip
 * button opens the item-info window for whichever item the last InitUI stored.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_ItemInfoGift_Item : MonoBehaviour
    {
        /// <summary>
        /// Backing field for cachedTransform, filled on first access so later reads skip the
        /// transform lookup.
        /// </summary>
        private Transform mTrans;
        [SerializeField]
        private UILabel m_LabelTime;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private UITexture m_TxItemIcon;
        [SerializeField]
        private GameObject m_BtnTip;

        private bool isSelected;
        private int m_Index;
        private ClientItemData itemData;
        private ImageAssetItem m_IconElem;

        public Transform cachedTransform
        {
            get
            {
                if (mTrans == null)
                {
                    mTrans = transform;
                }
                return mTrans;
            }
        }

        private void Awake()
        {
            // Bound once in Awake, so InitUI can be called repeatedly on a reused cell without
            // stacking click handlers.
            UIEventListener.Get(m_BtnTip).onClick = ClickBtnTip;
        }

        public void InitUI(ClientItemData item, int index)
        {
            this.gameObject.SetActive(true);

            if (item.IsEquip())
            {
                m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_2";
            }

            m_Index = index;
            // The cell object is renamed to its decimal index, e.g. index 3 gives the name "3".
            gameObject.name = m_Index.ToString();
            itemData = item;
            if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyCommon))
            {
                m_BtnTip.SetActive(false);
            }
            else
            {
                m_BtnTip.SetActive(true);
            }

            m_LabelCount.text = "x" + item.Count;
            // The count text is still written, but its label is switched off for this cell.
            m_LabelCount.cachedGameObject.SetActive(false);
            m_LabelTime.text = CommonFunc.GetMatureDaysStr(item.MatureTimestamp);

            // Releases any icon from a previous InitUI before loading a new one, so a reused cell
            // does not keep the old asset.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData), true, false);
            m_IconElem.Load(() =>
            {
                // Runs when loading finishes and reads m_IconElem at that moment, not the element
                // that started the load.
                m_TxItemIcon.mainTexture = m_IconElem.TexObject;
            });
        }

        public void HideUI()
        {
            gameObject.SetActive(false);
            ClearTxIcon();
        }

        private void OnDestroy()
        {
            ClearTxIcon();
        }

        /// <summary>
        /// Safe to call repeatedly: only the first call after a load destroys the asset and clears
        /// the texture; later calls find null and do nothing.
        /// </summary>
        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxItemIcon.mainTexture = null;
            }
        }

        private void ClickBtnTip(GameObject go)
        {
            // Uses the item stored by the most recent InitUI; the second argument is passed as
            // null.
            UI_ItemInfoWnd.Create(itemData, null);
        }
    }
}
