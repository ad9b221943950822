/*
 * Inline sell panel for one bag item. ShowUI fills it from a ClientItemData, and the count buttons
 * pick a quantity from 1 up to the stack size while RefreshLabelPrice keeps the count and total
 * labels in step. Sell calls ClientItem.SellItem and shows a wait indicator. The "OnSellItemRes"
 * listener is added in ShowUI and removed in HideUI, and the response closes the panel.
 */
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Bag_SellItem : MonoBehaviour
    {
        [SerializeField] private GameObject m_ObjRoot;
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnSell;
        [SerializeField] private UITexture m_TxIcon;

        [SerializeField] private GameObject m_BtnMin;
        [SerializeField] private GameObject m_BtnMax;
        [SerializeField] private GameObject m_BtnSubtract;
        [SerializeField] private GameObject m_BtnAdd;
        [SerializeField] private UISprite m_SpriteSellCurrency;
        [SerializeField] private UILabel m_LabelSellCount;
        [SerializeField] private UILabel m_LabelSellPrice;
        [SerializeField] private UILabel m_LabelItemName;

        /// <summary>
        /// Chosen quantity, which the buttons keep between 1 and m_MaxCount, the item's stack
        /// count.
        /// </summary>
        private uint m_CurCount = 1;
        private uint m_MaxCount = 1;
        /// <summary>
        /// Per-unit price, multiplied by m_CurCount to give the total label.
        /// </summary>
        private uint m_UnitPrice;
        private uint m_ItemID;

        private Common.ImageAssetItem m_IconElem;

        private void Awake()
        {
            UIEventListener.Get(m_BtnMin).onClick = OnClickMin;
            UIEventListener.Get(m_BtnMax).onClick = OnClickMax;
            UIEventListener.Get(m_BtnSubtract).onClick = OnClickSubtractOne;
            UIEventListener.Get(m_BtnAdd).onClick = OnClickAddOne;
            UIEventListener.Get(m_BtnSell).onClick = OnClickSellItem;
            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
        }

        public void ShowUI(ClientItemData itemData)
        {
            m_ItemID = itemData.ItemID;
            m_CurCount = 1;
            m_MaxCount = itemData.Count;
            m_LabelItemName.text = itemData.ConfigData.f_Name;
            RefreshLabelPrice();

            Messenger<byte>.AddListener("OnSellItemRes", OnSellItemResHandle);

            ClearTxIcon();
            m_IconElem = new Common.ImageAssetItem("ItemIcon/",
                CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData), changeNative : true);
            m_IconElem.Load(() => { m_TxIcon.mainTexture = m_IconElem.TexObject; });

            m_ObjRoot.SetActive(true);
        }

        public void HideUI()
        {
            // The listener is removed only while the root is active, matching ShowUI, which adds
            // it and then activates the root. A second HideUI therefore skips the removal.
            if (m_ObjRoot.activeSelf)
            {
                m_ObjRoot.SetActive(false);
                Messenger<byte>.RemoveListener("OnSellItemRes", OnSellItemResHandle);
            }

            ClearTxIcon();
        }

        private void OnDestroy()
        {
            ClearTxIcon();
        }

        /// <summary>
        /// Releases the loaded icon and clears the texture, so the widget no longer points at the
        /// released asset.
        /// </summary>
        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Total = count × unit price; for example, 3 items at 20 each shows 3 and 60.
        /// </summary>
        private void RefreshLabelPrice()
        {
            m_LabelSellCount.text = m_CurCount.ToString();
            m_LabelSellPrice.text = (m_CurCount * m_UnitPrice).ToString();
        }

        /// <summary>
        /// The early return skips a redundant label refresh when the count is already 1.
        /// </summary>
        private void OnClickMin(GameObject go)
        {
            if (m_CurCount == 1)
            {
                return;
            }

            m_CurCount = 1;
            RefreshLabelPrice();
        }

        private void OnClickMax(GameObject go)
        {
            if (m_CurCount == m_MaxCount)
            {
                return;
            }

            m_CurCount = m_MaxCount;
            RefreshLabelPrice();
        }

        private void OnClickSubtractOne(GameObject go)
        {
            if (m_CurCount == 1)
            {
                return;
            }

            m_CurCount--;
            RefreshLabelPrice();
        }

        private void OnClickAddOne(GameObject go)
        {
            if (m_CurCount == m_MaxCount)
            {
                return;
            }

            m_CurCount++;
            RefreshLabelPrice();
        }

        /// <summary>
        /// The wait indicator stays up until the "OnSellItemRes" message arrives.
        /// </summary>
        private void OnClickSellItem(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true);
            UnityGMClient.Network.Utility.CSingleton<ClientItem>.Singleton.SellItem(m_ItemID, m_CurCount);
        }

        private void OnClickClose(GameObject go)
        {
            HideUI();
        }

        /// <summary>
        /// The result byte is ignored: any response hides both the wait indicator and the panel.
        /// </summary>
        private void OnSellItemResHandle(byte res)
        {
            UIMessageMgr.ShowMsgWait(false);
            HideUI();
        }
    }
}
