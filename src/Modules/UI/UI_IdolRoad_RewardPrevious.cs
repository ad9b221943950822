/*
 * Lists the reward tiers of one idol-road chapter for the player's sex. One `ExchargeItem` row is
 * created for each condition. Each row gets the chapter's finished-event count, the condition, the
 * exchange cost and the reward at the same index. The background loads once on awake and is
 * released only in `OnDestroy`.
 */
using ClientData;
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolRoad_RewardPrevious : UI_PopupWnd
    {
        [SerializeField] UITexture BgTexture;
        [SerializeField] UILabel Title;
        [SerializeField] UIGrid Grid;
        [SerializeField] GameObject ItemPrefab;
        private ImageAssetItem BgAsset;
        private List<ExchargeItem> itemList = new List<ExchargeItem>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_rewardprevious;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            if (BgAsset == null)
            {
                BgAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd");
                BgAsset.Load(() =>
                {
                    BgTexture.mainTexture = BgAsset.TexObject;
                });
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null && wndData.ExData != null)
            {
                Item_t_idolroad_chapter curChapter = wndData.ExData as Item_t_idolroad_chapter;
                Title.text = curChapter.f_ChapterName;
                List<uint> conditionList;
                List<GameHelper.RewardItem> comsumeList;
                List<GameHelper.RewardItem> rewardList;

                // `Sex_Type.Boy` selects the Male lists, and every other value selects the Female
                // lists.
                if (CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy)
                {
                    conditionList = curChapter.MaleGetRewardConditionList;
                    rewardList = curChapter.MaleRewardList;
                    comsumeList = curChapter.MaleExchangeComsumeList;
                }
                else
                {
                    conditionList = curChapter.FemaleGetRewardConditionList;
                    rewardList = curChapter.FemaleRewardList;
                    comsumeList = curChapter.FemaleExchangeComsumeList;
                }
                // Index i pairs the condition, cost and reward lists, so the cost and reward lists
                // must be at least as long as the condition list.
                for (int i = 0; i < conditionList.Count; i++)
                {
                    ExchargeItem item = GameObject.Instantiate(ItemPrefab, Grid.transform).GetComponent<ExchargeItem>();
                    // A clone without an `ExchargeItem` component is skipped and left under the
                    // grid.
                    if (item)
                    {
                        itemList.Add(item);
                        // The finished count is fetched again for every row, and each row receives
                        // it along with its own condition.
                        item.ShowItem(CSingleton<ClientIdol>.Singleton.GetFinishedEventCountByID(curChapter.f_ChapterID), conditionList[i], comsumeList[i], rewardList[i], curChapter.f_ChapterID);
                    }
                }
                Grid.Reposition();
            }
        }

        private void OnDestroy()
        {
            if (BgAsset != null)
            {
                BgAsset.Destroy();
                BgTexture.mainTexture = null;
            }
        }
    }
}
