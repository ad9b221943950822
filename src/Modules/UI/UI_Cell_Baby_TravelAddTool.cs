/*
 * One slot in the travel preparation window that holds an item chosen from one category. Clicking
 * the add button or the icon gets the bag items for the category, subscribes to Baby_AddTravelTool
 * and opens UI_Baby_ShowItemWnd. The first broadcast removes the handler. A non-null item with a
 * different id replaces the selection and reloads the icon. GetSelectId returns the chosen item
 * id, or 0 when nothing is chosen.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_Baby_TravelAddTool : MonoBehaviour
    {
        [SerializeField]
        private UITexture m_toolIcon;
        [SerializeField]
        private GameObject m_addBtn;

        private ClientItemData m_selectData;
        private ImageAssetItem m_imageAsset;
        /// <summary>
        /// Set by UI_Baby_TravelPrepareWnd when it is shown, and read on each click.
        /// </summary>
        [HideInInspector]
        public ItemExpendable_2ndType type;
        
        private void Start()
        {
            UIEventListener.Get(m_addBtn).onClick = ShowToolItem;
            UIEventListener.Get(m_toolIcon.cachedGameObject).onClick = ShowToolItem;

            // With nothing chosen yet, Refresh only shows the add button.
            Refresh();
        }

        private void Refresh()
        {
            if (m_selectData == null)
            {
                m_addBtn.SetActive(true);
                return;
            }

            m_addBtn.SetActive(false);
            // The previous icon asset is released before the new one loads.
            ClearIcon();

            m_imageAsset = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_selectData.ConfigData), true, false);
            m_imageAsset.Load(() =>
            {
                m_toolIcon.mainTexture = m_imageAsset.TexObject;
            });
        }

        private void ShowToolItem(GameObject go)
        {
            System.Collections.Generic.List<ClientItemData> itemList;

            if (type == ItemExpendable_2ndType.BabyFood)
            {
                itemList = CSingleton<ClientItem>.Singleton.GetFilteredBagOfBabyTravelFood();
            }
            else if (type == ItemExpendable_2ndType.BabyGod)
            {
                itemList = CSingleton<ClientItem>.Singleton.GetFilteredBagOfBabyTravelGod();
            }
            else if (type == ItemExpendable_2ndType.BabyLucky)
            {
                itemList = CSingleton<ClientItem>.Singleton.GetFilteredBagOfBabyTravelLucky();
            }
            else if (type == ItemExpendable_2ndType.BabyTool)
            {
                itemList = CSingleton<ClientItem>.Singleton.GetFilteredBagOfBabyTravelTool();
            }
            else
            {
                // For any other category no popup opens and no listener is added.
                return;
            }

            // The listener is added before the popup opens, so its pick or close broadcast reaches
            // this cell.
            Messenger<ClientItemData>.AddListener(MessengerEventDef.Baby_AddTravelTool, OnSelectedItem);
            UI_Baby_ShowItemWnd.Create(type, itemList);
        }

        private void OnSelectedItem(ClientItemData item)
        {
            // Removed first, so each popup opening leaves one subscription that lasts for one
            // broadcast, whether the player picks an item or closes.
            Messenger<ClientItemData>.RemoveListener(MessengerEventDef.Baby_AddTravelTool, OnSelectedItem);
            if (item != null)
            {
                // Picking the item id already chosen changes nothing and does not reload the icon.
                if (m_selectData == null || ( m_selectData != null && m_selectData.ItemID != item.ItemID))
                {
                    m_selectData = item;
                    Refresh();
                }
            }
        }

        private void OnDestroy()
        {
            ClearIcon();
        }

        private void ClearIcon()
        {
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
                m_toolIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// The travel window treats 0 as an empty cell.
        /// </summary>
        public uint GetSelectId()
        {
            if (m_selectData != null)
            {
                return m_selectData.ItemID;
            }

            return 0;
        }
    }
}
