/*
 * Shows one footprint-for-reward exchange row of a chapter: the have/need tip, the cost and reward
 * goods, and an exchange button. ShowItem stores the chapter ID and threshold, renders the row and
 * subscribes to the chapter-reward success message. HideItem, which OnDestroy also runs, removes
 * that subscription. A click sends a reward request only when enough footprints are held. The
 * success handler refreshes only the row whose chapter and threshold both match.
 */
using UnityEngine;
using UnityGMClient;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class ExchargeItem : MonoBehaviour
    {
        [SerializeField]
        UILabel Tip;

        [SerializeField]
        UILabel CanChargeOrNotLabel;

        [SerializeField]
        UISprite ChargeSprite;

        [SerializeField]
        UI_Idol_GoodItemBase From;

        [SerializeField]
        UI_Idol_GoodItemBase To;

        Common.ImageAssetItem FromAsset;
        Common.ImageAssetItem ToAsset;

        /// <summary>
        /// chapterID and needFootCount together identify this row, both in success messages and in
        /// the daily reward map.
        /// </summary>
        uint chapterID;

        uint haveFootCount;

        uint needFootCount;

        public void ShowItem(uint haveFootCount, uint needFootCount, GameHelper.RewardItem cost, GameHelper.RewardItem excharge, uint chapterID)
        {
            this.chapterID = chapterID;
            this.haveFootCount = haveFootCount;
            this.needFootCount = needFootCount;

            // Uses NGUI color markup: black when the need is met, red otherwise. For example, 3 of
            // 5 renders "3/5" in red.
            string color = haveFootCount >= needFootCount ? "000000" : "ff0000";
            Tip.text = string.Format("[{0}]{1}/{2}[-]", color, haveFootCount, needFootCount);

            Item_t_item fromConfig = Config_t_item.Singleton.GetConfig(cost.ItemID);
            Item_t_item toConfig = Config_t_item.Singleton.GetConfig(excharge.ItemID);

            From.ShowItem(cost.ItemID, cost.ItemCount, cost.HoldTime, true);
            To.ShowItem(excharge.ItemID, excharge.ItemCount, excharge.HoldTime, true, false, false, true);

            UIEventListener.Get(ChargeSprite.gameObject).onClick = OnChargeClick;
            RefreshUI();

            gameObject.SetActive(true);
            
            // Registered after the row is shown; HideItem removes the same handler.
            Common.Messenger.Messenger<uint, uint, System.Collections.Generic.List<UnityGMClient.RewardItemElem>>.AddListener("Str_GetIdolChapterSucess", GetIdolChapterRewardSuccessHandler);
        }

        void GetIdolChapterRewardSuccessHandler(uint chapterID, uint needFootCount, System.Collections.Generic.List<UnityGMClient.RewardItemElem> reward)
        {
            // Several rows can be listening at once, so both chapter and threshold must match
            // before the row refreshes, the coin refresh is broadcast and the reward window is
            // shown.
            if (this.chapterID == chapterID && this.needFootCount == needFootCount)
            {
                RefreshUI();
                Common.Messenger.Messenger.Broadcast("OnRefreshIdolCoin");

                if (null != reward && reward.Count > 0)
                {
                    UI_ItemRewardWnd.Create(reward);
                }
            }
        }

        public void RefreshUI()
        {
            // With no road info yet, the label and button keep their previous state.
            if (null != CSingleton<ClientIdol>.Singleton.IdolRoadInfo)
            {
                var data = CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_daily.m_mapReard;

                // A threshold listed under this chapter in the daily map counts as already
                // claimed, so the button is hidden.
                if (data.ContainsKey(chapterID) && data[chapterID].Contains(needFootCount))
                {
                    CanChargeOrNotLabel.text = Localization.Get("已兑换");
                    ChargeSprite.gameObject.SetActive(false);
                }
                else
                {
                    CanChargeOrNotLabel.text = Localization.Get("兑换");
                    ChargeSprite.gameObject.SetActive(true);
                }
            }
        }

        void OnChargeClick(GameObject go)
        {
            // This local check uses the counts passed to ShowItem. The server result comes back
            // through the success message.
            if (haveFootCount < needFootCount)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("足迹不足"));
                return;
            }

            CSingleton<ClientIdol>.Singleton.SendMsgIdolRoadReward(chapterID, needFootCount);
        }

        public void HideItem()
        {
            gameObject.SetActive(false);

            Common.Messenger.Messenger<uint, uint, System.Collections.Generic.List<UnityGMClient.RewardItemElem>>.RemoveListener("Str_GetIdolChapterSucess", GetIdolChapterRewardSuccessHandler);
        }

        void OnDestroy()
        {
            HideItem();
        }
    }
}
