/*
 * Shows one reward a magic array can produce, chosen from the male or female produce entry by the
 * player's sex. Produce type 1 is a spirit: its icon comes from the spirit config and it gets no
 * tips button. Any other type is an item, created as ClientItemData so the tips button can open
 * the item info window with it. Hide deactivates the cell and frees the icon.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_MagicArrayPreviewItem : MonoBehaviour
    {
        [SerializeField] private UITexture txIcon;
        [SerializeField] private GameObject btnTips;
        [SerializeField] private UILabel lblCount;
        private GameObject obj;
        private ImageAssetItem imageAsset;
        private ClientItemData tempItemData;
        public GameObject cachedGameObject
        {
            get
            {
                if(obj==null)
                {
                    obj = gameObject;
                }
                return obj;
            }
        }

        private void Start()
        {
            UIEventListener.Get(btnTips).onClick = OnClickShowItemInfo;
        }

        public void Show(Item_t_spirit_magic config)
        {
            cachedGameObject.SetActive(true);
            // Frees the previous icon asset before a new one is created, so reusing the cell does
            // not keep the old texture loaded.
            ClearIcon();
            bool isBoy = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
            uint iconID = isBoy ? config.ProduceItem_M.ItemID : config.ProduceItem_F.ItemID;
            int count = isBoy ? config.ProduceItem_M.ItemCount : config.ProduceItem_F.ItemCount;
            if(config.f_ProduceType==1)
            {
                Item_t_spirit spiritConfig = Config_t_spirit.Singleton.GetConfigById(iconID);
                imageAsset = new ImageAssetItem("ItemIcon/", spiritConfig.f_SpiritResources);
                btnTips.SetActive(false);
            }
            else
            {
                tempItemData = ClientItemData.CreateItem(iconID);
                imageAsset = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(tempItemData.ConfigData));
                btnTips.SetActive(true);
            }
            // The texture is assigned in the load callback, so the icon stays empty until loading
            // completes.
            imageAsset.Load(()=> 
            {
                txIcon.mainTexture = imageAsset.TexObject;
            });
            // A count of 1 or less shows no label, while a count of 3 shows "x3".
            if(count>1)
            {
                lblCount.cachedGameObject.SetActive(true); 
                NGUtil.SetLblText(lblCount,string.Format("x{0}",count.ToString()));
            }
            else
            {
                lblCount.cachedGameObject.SetActive(false);
            }
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
            ClearIcon();
        }

        private void ClearIcon()
        {
            if (imageAsset != null)
            {
                imageAsset.Destroy();
                imageAsset = null;
                txIcon.mainTexture = null;
            }
        }

        private void OnClickShowItemInfo(GameObject go)
        {
            // Passes the last non-spirit item created in Show, which is the case where the tips
            // button is visible.
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_spirit_magic_array, tempItemData, UIFlag.none);
        }
    }
}
