/*
 * Shows one item cell: an icon loaded from the item config, an optional count or owned-total
 * label, and an optional remaining-time label. The `RewardItem` overload unpacks into the ID
 * overload, which does all the work and sets a click handler that opens the item info window. The
 * icon asset is released in `OnDestroy`.
 */
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Idol_GoodItemBase : MonoBehaviour
    {
        [SerializeField] UITexture ItemIcon;
        [SerializeField] UILabel Count;
        [SerializeField] UILabel TimeTip;
        private ImageAssetItem IconAsset;
        private bool isUpdateDate;
        public virtual void ShowItem(GameHelper.RewardItem item, bool showCount = false, bool showTotalCount = false, bool showHold = false, bool showWalkLight = true)
        {
            ShowItem(item.ItemID, item.ItemCount, item.HoldTime, showCount, showTotalCount, showHold, showWalkLight);
        }

        public virtual void ShowItem(uint goodId, int goodCount = 1, long goodHold = -1, bool showCount = false, bool showTotalCount = false, bool showHold = false, bool showWalkLight = true)
        {
            // When `showWalkLight` is false, the icon's material is cleared.
            if (!showWalkLight)
            {
                ItemIcon.material = null;
            }
            var config = Config_t_item.Singleton.GetConfig(goodId);
            // Replaced on every `ShowItem` call. `OnDestroy` releases only the most recent asset.
            IconAsset = new ImageAssetItem("ItemIcon/", config.f_IconName);
            IconAsset.Load(() =>
            {
                ItemIcon.mainTexture = IconAsset.TexObject;
            });
            if (Count != null)
            {
                if (showTotalCount)
                {
                    uint allCount = CSingleton<ClientData.ClientItem>.Singleton.GetItemAllCount(goodId);
                    // Shows the reward count against the total owned, for example "2/5".
                    Count.text = goodCount.ToString() + "/" + allCount.ToString();
                }
                else
                {
                    Count.text = goodCount.ToString();
                }
                // The text is set even when the label is hidden.
                Count.gameObject.SetActive(showCount);
            }
            if (TimeTip != null)
            {
                // `goodHold` is narrowed to `int`. The default of −1 is passed on as −1.
                TimeTip.text = BagWndData_Def.GetStringOfLeftTime((int)goodHold, ref isUpdateDate);
                TimeTip.gameObject.SetActive(showHold);
            }
            // Reassigned on each call, so a click opens info for the item most recently shown.
            UIEventListener.Get(this.gameObject).onClick = (go) =>
            {
                OnClickSelf(goodId, (uint)goodCount, (int)goodHold);
            };
        }

        public virtual void OnClickSelf(uint goodId, uint count, int time, string specialDropTip = null)
        {
            UI_ItemInfoWnd.Create(goodId, count, time, specialDropTip);
        }

        public virtual void OnDestroy()
        {
            if (IconAsset != null)
            {
                IconAsset.Destroy();
                ItemIcon.mainTexture = null;
            }
        }
    }
}
