/*
 * Shows one hatch preview reward: it picks the male or female produce entry by the player's sex
 * and loads either a spirit icon or an item icon with a tips button. Hide deactivates the cell and
 * releases the loaded icon.
 */
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SpiritHatchPreviewItem : MonoBehaviour {

        [SerializeField]
        UITexture txIcon;
        [SerializeField]
        GameObject btnTips;
        [SerializeField]
        UILabel lblCount;

        #region cache
        GameObject obj;
        public GameObject cachedGameObject
        {
            get
            {
                // Caches the GameObject on first access so later reads skip the component lookup.
                if (obj == null)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }
        #endregion

        ImageAssetItem imageAsset;
        ClientItemData tempItemData;
        void Start()
        {
            UIEventListener.Get(btnTips).onClick = OnClickShowItemInfo;
        }

        public void Show(Item_t_spirit_hatch config)
        {
            cachedGameObject.SetActive(true);
            bool isBoy = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
            uint itemId = isBoy ? config.ProduceItem_M.ItemID : config.ProduceItem_F.ItemID;
            int count = isBoy ? config.ProduceItem_M.ItemCount : config.ProduceItem_F.ItemCount;
            

            // Produce type 1 is a spirit, so the spirit config supplies the icon and the item tips
            // button stays hidden. Any other type builds item data, which the tips button later
            // opens.
            if (config.f_ProduceType == 1)
            {
                
                Item_t_spirit spConfig = Config_t_spirit.Singleton.GetConfigById(itemId);
                imageAsset = new ImageAssetItem("ItemIcon/", spConfig.f_SpiritResources, true, false);
                btnTips.SetActive(false);
            }
            else
            {
                tempItemData = ClientItemData.CreateItem(itemId, (uint)count);
                imageAsset = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(tempItemData.ConfigData), true, false);
                btnTips.SetActive(true);
            }
            // The texture is assigned only when loading finishes, so the icon can stay blank for a
            // moment.
            imageAsset.Load(() =>
            {
                txIcon.mainTexture = imageAsset.TexObject;
                
            });

            // The count is shown only above 1; for example, 3 reads "x3" and 1 shows no label.
            if (count > 1)
            {
                lblCount.cachedGameObject.SetActive(true);
                lblCount.text = string.Format("x{0}", count.ToString());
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


        void ClearIcon()
        {
            if (imageAsset != null)
            {
                imageAsset.Destroy();
                imageAsset = null;
                txIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Uses the item data from the last non-spirit Show, which is the only case where the tips
        /// button is visible.
        /// </summary>
        void OnClickShowItemInfo(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_spirit_hatch_eggs, tempItemData);
        }
    }
}
