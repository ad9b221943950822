/*
 * Displays one item cell: an icon loaded from the config's icon name, the item's name, and a
 * marker shown while the player holds none of the item. Clicking the cell opens the item info
 * window for the item last passed to ShowUI. ShowEmpty turns the cell into a blank that ignores
 * clicks, and HideUI releases the icon loaded by the last ShowUI.
 */
using Common;
using Communication.DataStruct;
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IllCloth_Copoment : MonoBehaviour
    {
        [SerializeField]
        private UISprite bgSprite;
        [SerializeField]
        private UITexture IconTexture;
        [SerializeField]
        private Transform UnGetTrans;
        [SerializeField]
        private UILabel Name;
        private ImageAssetItem iconAsset = null;
        private BoxCollider boxCollider = null;
        private ClientItemData CurrItemData = null;
        void Awake()
        {
            // The collider is cached here because ShowUI and ShowEmpty toggle it, so both depend
            // on Awake having run.
            boxCollider = gameObject.GetComponent<BoxCollider>();
            UIEventListener.Get(gameObject).onClick = (_) =>
            {
                UIManager.ShowUISync(UIFlag.ui_item_info, CurrItemData);
            };
        }

        public void ShowUI(Item_t_item config, bool forceCollected = false)
        {
            bgSprite.spriteName = "bg_7";
            UnGetTrans.gameObject.SetActive(true);
            iconAsset = new ImageAssetItem("ItemIcon/", config.f_IconName, true);
            iconAsset.Load(() =>
            {
                IconTexture.mainTexture = iconAsset.TexObject;
            });

            CurrItemData = ClientItemData.CreateItem(config.f_ItemID);
            Name.text = config.f_Name;
            boxCollider.enabled = true;
            // The marker is visible only at a total count of 0; forceCollected hides it whatever
            // the count.
            UnGetTrans.gameObject.SetActive(CSingleton<ClientItem>.Singleton.GetItemAllCount(config.f_ItemID) == 0);
            if (forceCollected)
                UnGetTrans.gameObject.SetActive(false);
        }

        public void ShowEmpty()
        {
            bgSprite.spriteName = "bg_6";
            UnGetTrans.gameObject.SetActive(false);
            IconTexture.mainTexture = null;
            Name.text = "";
            boxCollider.enabled = false;
        }

        public void HideUI()
        {
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                IconTexture.mainTexture = null;
            }
        }
    }
}
