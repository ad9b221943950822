/*
 * Shows one reward item icon in a reward row. Show looks up the item config, loads its icon
 * asynchronously, hides the valid-time label and activates the cell. A click creates fresh item
 * data from the stored ID and asks the owning gift page to show item info. Any earlier icon asset
 * is released before a new load, on Hide and on destroy.
 */
using UI_CurrencyTips;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_BabyMallGiftItem : MonoBehaviour
    {
        [SerializeField] private UILabel lblValidTime;
        [SerializeField] private UITexture txIcon;
        private GameObject obj;
        private Common.ImageAssetItem iconAsset;
        private uint itemID;
        private UI_BabyMall_Gift mallGiftWnd;
        public GameObject cachedGameObject
        {
            get
            {
                if (obj == null)
                {
                    obj = gameObject;
                }
                return obj;
            }
        }
        
        void Start()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnClickItem;
        }

        public void Show(GameHelper.RewardItem itemElem, UI_BabyMall_Gift mallGift)
        {
            mallGiftWnd = mallGift;
            itemID = itemElem.ItemID;
            Item_t_item configData = Config_t_item.Singleton.GetConfig(itemElem.ItemID);
            // Releases the icon from the previous binding before loading the new one, because rows
            // reuse their slots.
            ClearIcon();
            iconAsset = new Common.ImageAssetItem("ItemIcon/", configData.f_IconName, bAsyncLoad: true);
            iconAsset.Load(() =>
            {
                txIcon.mainTexture = iconAsset.TexObject;
            });
            lblValidTime.cachedGameObject.SetActive(false);
            cachedGameObject.SetActive(true);
        }

        public void Hide()
        {
            // Deactivates only when active, but always releases the icon.
            if (cachedGameObject.activeSelf)
                cachedGameObject.SetActive(false);
            ClearIcon();
        }

        void OnDestroy()
        {
            ClearIcon();
        }

        void ClearIcon()
        {
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                txIcon.mainTexture = null;
            }
        }

        #region UI Event
        void OnClickItem(GameObject go)
        {
            // Item data is created from the ID on each click, not kept from Show.
            mallGiftWnd.ShowGiftInfo(ClientData.ClientItemData.CreateItem(itemID));
        }
        #endregion

    }
}
