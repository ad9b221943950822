/*
 * Shows one selectable reward in an optional-gift list, where the player picks a single item.
 * InitUI builds a ClientItemData from the reward's item ID, fills the count and hold-time labels,
 * hides the tip button for common-currency items, and loads the icon asynchronously. The cell does
 * not act on clicks itself: clicking the cell or its tip button broadcasts a Messenger event, and
 * a listener elsewhere handles it, for example by calling SetSelected to toggle the choose frame.
 * HideUI and OnDestroy release the icon.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_OptionalGift_Item : MonoBehaviour
    {
        [SerializeField]
        private UILabel m_LabelTime;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private UITexture m_TxItemIcon;
        [SerializeField]
        private GameObject m_ChooseFrame;
        [SerializeField]
        private GameObject m_BtnTip;

        private bool isSelected;
        private int m_Index;
        private ClientItemData itemData;
        private ImageAssetItem m_IconElem;

        private void Awake()
        {
            UIEventListener.Get(m_BtnTip).onClick = ClickBtnTip;
            // The whole cell is clickable for selection, while the tip button has its own handler.
            UIEventListener.Get(this.gameObject).onClick = ClickItem;
        }

        public void InitUI(GameHelper.RewardItem rewardData, int index)
        {
            this.gameObject.SetActive(true);

            m_Index = index;
            this.gameObject.name = m_Index.ToString();

            // Unlike the other gift cells, this one receives only an ID and count, so it creates
            // the item data itself.
            itemData = ClientItemData.CreateItem(rewardData.ItemID);
            if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyCommon))
            {
                m_BtnTip.SetActive(false);
            }
            else
            {
                m_BtnTip.SetActive(true);
            }

            m_LabelCount.text = "x" + rewardData.ItemCount;
            // HoldTime is cast to int before formatting the maturity text.
            m_LabelTime.text = CommonFunc.GetMatureDaysStr((int)rewardData.HoldTime);

            // Frees the previous icon first so a reused cell never holds two loaded assets.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData), true, false);
            m_IconElem.Load(() =>
            {
                m_TxItemIcon.mainTexture = m_IconElem.TexObject;
            });
        }

        public void HideUI()
        {
            this.gameObject.SetActive(false);
            ClearTxIcon();
        }

        private void OnDestroy()
        {
            ClearTxIcon();
        }

        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxItemIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Only stores the flag and toggles the frame; no event is sent, so the caller must
        /// deselect the other cells.
        /// </summary>
        public void SetSelected(bool selected)
        {
            isSelected = selected;
            if (isSelected)
            {
                m_ChooseFrame.SetActive(true);
            }
            else
            {
                m_ChooseFrame.SetActive(false);
            }
        }

        private void ClickBtnTip(GameObject go)
        {
            // Sends the stored item to whoever listens on "GiftSelectableShowItemInfo" instead of
            // opening a window here.
            Messenger<ClientItemData>.Broadcast("GiftSelectableShowItemInfo", itemData);
        }

        private void ClickItem(GameObject go)
        {
            // Broadcasts the index given to InitUI, so the listener can tell which cell in the
            // list was clicked.
            Messenger<int>.Broadcast("GiftSelectableSelectedItem", m_Index);
        }
    }
}
