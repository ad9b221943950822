/*
 * Shows one gift item in the family present window with its name, kinship bonus, owned count and
 * icon. It turns press-and-hold on the use button into a batch send. Pressing resets a counter,
 * each continuous click adds one and previews the total kinship through UI_FamilySendPresent, and
 * releasing sends the counted amount. UpdateItem rereads the count from the item store.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{

    public class UI_Cell_FamilyPresent : MonoBehaviour
    {
        [SerializeField]
        private UILabel lblName;
        [SerializeField]
        private UILabel lblAddValue;
        [SerializeField]
        private UILabel lblCount;
        [SerializeField]
        private GameObject btnUsed;
        [SerializeField]
        private UITexture   txIcon;

        private ClientItemData itemData;
        private ImageAssetItem iconAsset;
        private UI_FamilySendPresent presentWnd;
        private bool canUsed;
        private uint curUseCount;
        /// <summary>
        /// Upper bound on items counted in one press; it keeps the count within the byte passed to
        /// SendPresent.
        /// </summary>
        private uint maxUsedCount = 100;

        void Awake()
        {
            UIContinuousClick.Get(btnUsed).onClick = OnClickBtnUsed;
            UIContinuousClick.Get(btnUsed).onPress = OnPressBtnUsed;
        }

        public void Show(ClientItemData item, UI_FamilySendPresent wnd)
        {
            canUsed = false;
            gameObject.SetActive(true);
            presentWnd = wnd;
            lblName.text = item.ConfigData.f_Name;
            lblAddValue.text = "+" + item.ConfigData.f_Assignment.ToString();
            // The item is looked up again by SingleID, so the count comes from the item store
            // rather than the passed copy. A missing item shows X0 and leaves canUsed false.
            itemData = CSingleton<ClientItem>.Singleton.GetItemBySingleID(item.SingleID);
            if (itemData != null)
            {
                lblCount.text = "X" + itemData.Count.ToString();
                canUsed = itemData.Count != 0;
            }
            else
            {
                lblCount.text = "X0";
            }

            CleanIconAsset();
            iconAsset = new ImageAssetItem("ItemIcon/", item.ConfigData.f_IconName, true);
            iconAsset.Load(delegate
            {
                txIcon.mainTexture = iconAsset.TexObject;
            });
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        private void CleanIconAsset()
        {
            if (null != iconAsset)
            {
                txIcon.mainTexture = null;
                iconAsset.Destroy();
                iconAsset = null;
            }
        }

        private void OnClickBtnUsed()
        {
            if (canUsed)
            {
                // Example: with 3 owned, clicks give 1, 2 and 3. A fourth click reaches 4, is set
                // back to 3 and returns early, so the label stays at X0 and the preview at 3 times
                // f_Assignment.
                ++ curUseCount;
                if(curUseCount > itemData.Count)
                {
                    curUseCount = itemData.Count;
                    return;
                }
                if(curUseCount > maxUsedCount)
                {
                    curUseCount = maxUsedCount;
                    return;
                }
                lblCount.text = "X" + (itemData.Count - curUseCount).ToString();
                presentWnd.UsedItemDisplayKinship(itemData.ConfigData.f_Assignment * curUseCount);
            }
        }

        private void OnPressBtnUsed(bool isPress)
        {
            if(!isPress)
            {
                // Releasing without any counted click still sends one item.
                if (curUseCount == 0)
                    presentWnd.SendPresent(itemData, 1);
                else
                    presentWnd.SendPresent(itemData, (byte)curUseCount);
            }else
            {
                // A new press starts counting from zero.
                curUseCount = 0;
            }
        }

        private void OnDestroy()
        {
            CleanIconAsset();
        }

        public void UpdateItem()
        {
            // Only visible cells that hold an item refresh; canUsed is reset so that a used-up
            // item stops counting.
            if (gameObject.activeSelf && (itemData!= null))
            {
                canUsed = false;
                itemData = CSingleton<ClientItem>.Singleton.GetItemBySingleID(itemData.SingleID);
                if (itemData != null)
                {
                    lblCount.text = "X" + itemData.Count.ToString();
                    canUsed = itemData.Count != 0;
                }
                else
                {
                    lblCount.text = "X0";
                }
            }
        }
    }
}
