/*
 * Shows one food item in the spirit feeding window: its name, feed value, icon and owned count.
 * When the player holds some of the item it offers a use button, and when they hold none it offers
 * a buy button. OnShow fills the cell and OnHide releases the icon. Both buttons send the item ID
 * back to the owning feed window, which performs the action.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FeedItem : MonoBehaviour
    {
        [SerializeField] private UILabel lblName;
        [SerializeField] private UILabel lblCount;
        [SerializeField] private UILabel lblExplain;
        [SerializeField] private GameObject btnUse;
        [SerializeField] private GameObject btnBuy;
        [SerializeField] private UITexture txIcon;
        private UI_SpiritFeedWnd feedWnd;
        private ClientItemData itemData;
        private ImageAssetItem iconElem;
        private uint count;
        private void Awake()
        {
            UIEventListener.Get(btnUse).onClick = OnClickBtnUse;
            UIEventListener.Get(btnBuy).onClick = OnClickBtnBuy;
        }

        public void OnShow(uint itemID, UI_SpiritFeedWnd feedWnd)
        {
            // The item data, name, explanation and owning window are captured on the first call
            // only; later calls reuse them and just refresh the icon and the count.
            if(itemData==null)
            {
                this.feedWnd = feedWnd;
                itemData = ClientItemData.CreateItem(itemID);
                lblName.text = itemData.ConfigData.f_Name;
                lblExplain.text = string.Format(Localization.Get("饱食度+{0}"), itemData.ConfigData.f_Assignment);
            }
            if(iconElem==null)
            {
                // The icon is rebuilt only after OnHide has cleared it, and the icon name depends
                // on the player's sex.
                iconElem = new ImageAssetItem("ItemIcon/", itemData.GetTxIconName(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex));
                iconElem.Load(()=>
                {
                    txIcon.mainTexture = iconElem.TexObject;
                });
            }
            // The count is read fresh on every call, so reopening the cell reflects items used or
            // bought in the meantime; a count of zero switches the cell to buy mode and hides the
            // count label.
            count = CSingleton<ClientItem>.Singleton.GetItemAllCount(itemID);
            if (count==0)
            {
                btnBuy.SetActive(true);
                btnUse.SetActive(false);
                lblCount.cachedGameObject.SetActive(false);
            }
            else
            {
                btnBuy.SetActive(false);
                btnUse.SetActive(true);
                lblCount.cachedGameObject.SetActive(true);
                lblCount.text = count.ToString();
            }
        }

        private void ClearTxIcon()
        {
            if(iconElem!=null)
            {
                iconElem.Destroy();
                iconElem = null;
                txIcon.mainTexture = null;
            }
        }

        public void OnHide()
        {
            ClearTxIcon();
        }

        private void OnClickBtnUse(GameObject go)
        {
            feedWnd.UseFood(itemData.ItemID);
        }

        private void OnClickBtnBuy(GameObject go)
        {
            feedWnd.BuyFood(itemData.ItemID);
        }
    }
}
