/*
 * Displays one reward entry: either an item icon with a count or, for the fans item, a separate
 * fans node with its own count label. Show builds client item data from the reward and does
 * nothing if that returns null. For ordinary items it loads the icon asynchronously through an
 * ImageAssetItem that is kept until Hide, which destroys it and clears the texture.
 */
using UnityEngine;
using Common;

using UnityGMClient.Network.Utility;

using ClientData;
namespace Modules.UI
{
    public class IdolNoticeRewardCtrl : MonoBehaviour
    {
        private const uint FansItemId = 17u;

        [SerializeField]
        private UITexture iconTex;
        [SerializeField]
        private UILabel countLbl;
        [SerializeField]
        private GameObject fansNode;
        [SerializeField]
        private UILabel fansLbl;

        private ImageAssetItem assetItem;
        private GameObject cachedGameObject;
        public GameObject CachedGameObject
        {
            get
            {
                if (null == cachedGameObject)
                {
                    cachedGameObject = gameObject;
                }

                return cachedGameObject;
            }
        }

        public void Show(GameHelper.RewardItem data)
        {
            // ItemCount is cast to uint; a null result leaves the entry as it was, hidden or
            // previously shown.
            ClientItemData itemData = ClientItemData.CreateItem(data.ItemID, (uint)data.ItemCount);
            if (itemData != null)
            {

                // Exactly one of the fans node and the icon is visible, chosen by comparing the
                // item ID with FansItemId.
                fansNode.SetActive(data.ItemID == FansItemId);
                iconTex.cachedGameObject.SetActive(!(data.ItemID == FansItemId));
                if (itemData.ItemID != FansItemId)
                {
                    assetItem = new ImageAssetItem("ItemIcon/",
                       CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData),
                        true, false);
                    if (assetItem != null)
                    {
                        // The texture is assigned only when the load callback runs, so the icon
                        // can be blank for a moment after the entry activates.
                        assetItem.Load(() =>
                        {
                            iconTex.mainTexture = assetItem.TexObject;
                        });
                    }
                    // A count of 5 is shown as "x 5".
                    countLbl.text = string.Format("x {0}", data.ItemCount.ToString());
                }
                else
                {
                    fansLbl.text = string.Format("x {0}", data.ItemCount.ToString());
                }
                CachedGameObject.SetActive(true);
            }

        }

        public void Hide()
        {
            if (assetItem != null)
            {
                assetItem.Destroy();
                assetItem = null;
                iconTex.mainTexture = null;
            }

            CachedGameObject.SetActive(false);
        }
    }
}
