/*
 * Drives one attachment entry of a mail: the item icon, the localized name, the count, the
 * validity time and a received marker. Show fills the row from a ClientItemData and loads the icon
 * asynchronously. Hide and OnDestroy release the icon asset. The tip button opens the item info
 * window for the bound item.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_MailItem : MonoBehaviour
    {

        [SerializeField]
        UITexture m_TxIcon;

        [SerializeField]
        UILabel m_LabelName;

        [SerializeField]
        UILabel m_LabelMature;

        [SerializeField]
        UILabel m_LabelStylish;

        [SerializeField]
        UILabel m_LabelCount;

        [SerializeField]
        GameObject m_BtnTip;

        [SerializeField]
        GameObject m_IsGet;

        [SerializeField]
        GameObject m_StylishObj;

        /// <summary>
        /// Backing field for cachedGameObject.
        /// </summary>
        GameObject m_Obj;

        /// <summary>
        /// Icon asset owned by this cell. It is destroyed before a reload, on Hide and on destroy.
        /// </summary>
        Common.ImageAssetItem m_IconElem;

        ClientItemData m_MailItem;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj) m_Obj = this.gameObject;

                return m_Obj;
            }
        }

        void Awake()
        {            
            // Opens tips for whatever item the latest Show bound.
            UIEventListener.Get(m_BtnTip).onClick = OnClickItemTips;
        }

        public void Show(ClientItemData itemData,bool isGet)
        {
            m_MailItem = itemData;
            // Shows the count with an "x" prefix. A count of 3 reads "x3".
            m_LabelCount.text = string.Format("x{0}", itemData.Count);
            m_LabelName.text = Localization.Get(itemData.ConfigData.f_Name);
            m_LabelMature.text = BagWndData_Def.GetStrValidTime(itemData.MatureTimestamp);
            if (isGet)
            {
                m_IsGet.SetActive(true);
            }
            else
            {
                m_IsGet.SetActive(false);
            }
            m_StylishObj.SetActive(true);

            // Releases the previous item's icon before the new load starts.
            ClearTxIcon();

            //Item icon
            m_IconElem = new Common.ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData), true, false);
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });

            this.cachedGameObject.SetActive(true);
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
            m_MailItem = null;
            ClearTxIcon();
        }

        void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }
        void OnDestroy()
        {
            // Releases the icon asset if the cell is destroyed while still showing an item.
            ClearTxIcon();
        }

        void OnClickItemTips(GameObject go)
        {
            // Opens the item info window over the society UI, with the bound item as its data.
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_society, m_MailItem);
        }
    }
}
