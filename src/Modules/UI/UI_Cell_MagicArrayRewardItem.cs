/*
 * Displays one magic array reward with an icon, a count and a tips button, then plays a
 * slide-and-fade animation. Show resolves the reward from the magic config by the player's sex,
 * loads the icon and restarts both tweens. When the position tween finishes, the cell notifies its
 * reward window. Hide deactivates the cell and drops the icon, the item data and the window
 * reference.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_MagicArrayRewardItem : MonoBehaviour
    {
        [SerializeField] private UISprite spBG;
        [SerializeField] private UITexture txIcon;
        [SerializeField] private UILabel lblCount;
        [SerializeField] private GameObject btnTips;
        /// <summary>
        /// Target x of the position tween for a critical reward; normal rewards tween to x 0.
        /// </summary>
        [SerializeField] private float xOffsetSize;
        private Transform trans;
        private GameObject obj;
        private ImageAssetItem imageAsset;
        private ClientItemData tempItemData;
        private UI_MagicArrayReward wnd;
        public Transform cachedTransform
        {
            get
            {
                if (trans == null)
                {
                    trans = transform;
                }
                return trans;
            }
        }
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
        /// <summary>
        /// The tween components are fetched from the same GameObject on the first Show and reused
        /// afterwards, so the object must carry both a TweenPosition and a TweenAlpha.
        /// </summary>
        private TweenPosition TP
        {
            get;
            set;
        }
        private TweenAlpha TA
        {
            get;
            set;
        }

        private void Start()
        {
            UIEventListener.Get(btnTips).onClick = OnClickShowItemInfo;
        }

        public void Show(ushort magicID, bool isCrit,UI_MagicArrayReward rewardWnd)
        {
            this.wnd = rewardWnd;
            cachedGameObject.SetActive(true);
            ClearIcon();
            Item_t_spirit_magic config = Config_t_spirit_magic.Singleton.GetConfig(magicID);
            bool isBoy = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
            uint iconID = isBoy ? config.ProduceItem_M.ItemID : config.ProduceItem_F.ItemID;
            int count = isBoy ? config.ProduceItem_M.ItemCount : config.ProduceItem_F.ItemCount;
            // Produce type 1 is a spirit: its icon comes from the spirit config and there is no
            // item to inspect, so the tips button is hidden.
            if (config.f_ProduceType == 1)
            {
                Item_t_spirit spiritConfig = Config_t_spirit.Singleton.GetConfigById(iconID);
                imageAsset = new ImageAssetItem("ItemIcon/", spiritConfig.f_SpiritResources);
                btnTips.SetActive(false);
            }
            else
            {
                // Kept so the tips button can open the item info window for this item.
                tempItemData = ClientItemData.CreateItem(iconID);
                imageAsset = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(tempItemData.ConfigData));
                btnTips.SetActive(true);
            }
            imageAsset.Load(() =>
            {
                txIcon.mainTexture = imageAsset.TexObject;
            });
            if (count > 1)
            {
                lblCount.cachedGameObject.SetActive(true);
                lblCount.text = string.Format("x{0}", count.ToString());
            }
            else
            {
                lblCount.cachedGameObject.SetActive(false);
            }
            if(TP==null)
            {
                TP = cachedGameObject.GetComponent<TweenPosition>();
                // EventDelegate.Set replaces the finish callbacks, and this runs only once because
                // TP is cached, so the callback is never registered twice.
                EventDelegate.Set(TP.onFinished, OnTweenFinish);
            }
            if(TA==null)
            {
                TA = cachedGameObject.GetComponent<TweenAlpha>();
            }
            if(isCrit)
            {
                TP.to.x = xOffsetSize;
            }
            else
            {
                TP.to.x = 0;
            }
            // Resetting before PlayForward makes each Show replay the animation from its start,
            // even if the cell was shown before and its tween had already finished.
            TP.ResetToBeginning();
            TP.PlayForward();
            TA.ResetToBeginning();
            TA.PlayForward();
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
            ClearIcon();
            tempItemData = null;
            wnd = null;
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

        /// <summary>
        /// Tells the reward window that this cell's slide has ended; wnd is the window passed to
        /// the latest Show.
        /// </summary>
        private void OnTweenFinish()
        {
            wnd.CellItemTweenFinish();
        }

        private void OnClickShowItemInfo(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_spirit_magic_array, tempItemData, UIFlag.none);
        }
    }
}
