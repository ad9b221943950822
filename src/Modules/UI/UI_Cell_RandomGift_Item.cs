/*
 * Shows one item cell in a random-gift preview list. InitUI stores the item, hides the tip button
 * for common-currency items, writes the count text but hides its label, and shows the maturity
 * text. It then loads the item icon asynchronously and sets the optional background texture.
 * Clicking the tip button broadcasts the stored item on "GiftSelectableShowItemInfo" for a
 * listener to show its details. HideUI and OnDestroy release the loaded icon through ClearTxIcon.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_RandomGift_Item : MonoBehaviour
    {
        /// <summary>
        /// Lazily cached by cachedTransform on first read.
        /// </summary>
        private Transform mTrans;
        [SerializeField]
        private UILabel m_LabelTime;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private UITexture m_TxItemIcon;
        [SerializeField]
        private UITextureEx m_ItemBG;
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
            // Only the tip button gets a handler; clicking the cell itself does nothing here.
            UIEventListener.Get(m_BtnTip).onClick = ClickBtnTip;
        }

        public void InitUI(ClientItemData item, int index)
        {
            this.gameObject.SetActive(true);

            m_Index = index;
            // Renames the cell object to its index, e.g. index 0 gives "0".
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
            // The count string is set but its label is hidden in this cell.
            m_LabelCount.cachedGameObject.SetActive(false);
            m_LabelTime.text = CommonFunc.GetMatureDaysStr(item.MatureTimestamp);

            // Drops any icon from an earlier InitUI before creating the new loader.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData), true, false);
            m_IconElem.Load(() =>
            {
                m_TxItemIcon.mainTexture = m_IconElem.TexObject;
            });

            // m_ItemBG is optional; with no reference assigned in the inspector, the background
            // step is skipped.
            if (m_ItemBG != null)
            {
                m_ItemBG.SetMainTexture("CommonTex/", "bg_icon_pink", true, false, false);
            }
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
        /// Idempotent: the null check means only a held icon is destroyed and the texture cleared.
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
            // The listener receives the ClientItemData passed to the last InitUI.
            Messenger<ClientItemData>.Broadcast("GiftSelectableShowItemInfo", itemData);
        }
    }
}
