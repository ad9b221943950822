/*
 * Shows the details of a single idol-road event looked up by ID, with no start or claim buttons.
 * It uses the same requirement text, clear target and reward-preview rules as the city event
 * window. It also holds the static `GetTotalScore`, which both windows use to turn loaded music
 * data into the full score that the clear target is a percentage of. The background is loaded once
 * on awake, and reward cells are cloned into `Grid` on each show.
 */
using ClientData;
using Common;
using Common.Messenger;
using Dance;
using Dance.MusicTool;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolRoad_EventDetail : UI_PopupWnd
    {
        [SerializeField] UITexture BgTexture;
        [SerializeField] UI_Idol_GoodItemDrop RewardPrefab;
        [SerializeField] UIGrid Grid;
        [SerializeField] UILabel Title;
        [SerializeField] UILabel EventName;
        [SerializeField] UILabel EventDesc;
        [SerializeField] UILabel RequireDesc;
        [SerializeField] UILabel Content3;
        [SerializeField] UILabel RewardPrevious;

        /// <summary>
        /// Collects the reward cells cloned by `createRewardUI`.
        /// </summary>
        private List<UI_Idol_GoodItemDrop> itemList = new List<UI_Idol_GoodItemDrop>();

        private ImageAssetItem BgAsset;
        private Item_t_idolroad_level Config;
        private int curStep;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_event_detail;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // The background is loaded on awake rather than on each show, so it is shared by every
            // show of this instance.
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
                // `ExData` must be a boxed `uint` event ID. Unboxing any other type throws an
                // `InvalidCastException`.
                uint id = (uint)wndData.ExData;
                var curEvent = Config_t_idolroad_event.Singleton.GetItemById(id);
                EventName.text = curEvent.f_Event_Name;
                EventDesc.text = curEvent.f_Event_Desc;
                Title.text = curEvent.f_Event_Name;
                string decFomat0 = Localization.Get("参与人数：至少{0}人");
                string decFomat1 = Localization.Get("偶像等级：{0}{1}级(当前{2}级)");
                StringBuilder requireSb = new StringBuilder();
                // Type 0 events list a player count and compare against the average level of the
                // group's members. Type 1 events compare against the player's own idol level, with
                // an empty prefix.
                if (curEvent.f_Event_Type == 0)
                {
                    requireSb.Append(string.Format(decFomat0, curEvent.f_PeopleNum));
                    requireSb.Append("\n");
                    int totalLevel = 0;
                    List<ClientIdolMemberInfo> memberInfoList = CSingleton<ClientIdol>.Singleton.groupInfo.GetMemberList();
                    for (int j = 0, len = memberInfoList.Count; j < len; j++)
                    {
                        totalLevel += memberInfoList[j].idolLevel;
                    }
                    // Integer average of member levels; an empty member list shows 0.
                    requireSb.Append(string.Format(decFomat1, Localization.Get("平均"), curEvent.f_IdolLevel_Ave, memberInfoList.Count > 0 ? totalLevel / memberInfoList.Count : 0));
                }
                else if (curEvent.f_Event_Type == 1)
                {
                    requireSb.Append(string.Format(decFomat1, "", curEvent.f_IdolLevel_Ave, CSingleton<ClientIdol>.Singleton.roleInfo.idolLevel));
                }
                RequireDesc.text = requireSb.ToString();
                if (curEvent.f_Event_Type == 0)
                {
                    int totalScore = 0;
                    if (curEvent.f_MusicID > 0)
                    {
                        // `Content3` is set in the load callback, once the music data has arrived.
                        // When `f_MusicID` is 0 or less, it is left as it was.
                        BaseDance.LoadMusicData(curEvent.f_MusicID, (asset, musicData) =>
                        {
                            var perform_music = new Item_t_perform_music();
                            perform_music.f_MusicStar = curEvent.f_Difficulty;
                            perform_music.f_MusicMode = curEvent.f_Pattern;
                            totalScore = GetTotalScore(musicData, perform_music.f_MusicMode, perform_music.f_MusicStar);
                            // Integer target, with the multiplication done before the division.
                            // For example, 2000 × 80 / 100 = 1600.
                            Content3.text = string.Format(Localization.Get("总打Call数≥{0}"), totalScore * curEvent.f_Scores / 100);
                        });
                    }
                }
                // When activity config 50 is open at the current server time, the first reward
                // from the special drop is shown first, with the activity tag.
                Item_t_activity ac = Config_t_activity.Singleton.GetConfig(50);
                if (ac != null && ac.IsOpen(CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime))
                {
                    var vipReward = GameHelper.ParseRewards(Config_t_drop.Singleton.GetConfig(curEvent.f_SpecialDrop).f_ItemId);
                    if (vipReward.Count > 0)
                    {
                        createRewardUI(vipReward[0], true);
                    }
                }
                // Finished events preview the regular rewards. Otherwise the first-clear list is
                // used when it is non-empty.
                if (CSingleton<ClientIdol>.Singleton.HasDoneEvent(curEvent.f_EventID))
                {
                    RewardPrevious.text = Localization.Get("奖励预览");
                    createRewardUI(curEvent.RewardList, false);
                }
                else
                {
                    if (curEvent.FirstRewardList.Count > 0)
                    {
                        RewardPrevious.text = Localization.Get("奖励预览（首次）");
                        createRewardUI(curEvent.FirstRewardList, false);
                    }
                    else
                    {
                        RewardPrevious.text = Localization.Get("奖励预览");
                        createRewardUI(curEvent.RewardList, false);
                    }
                }
                // Lays out the grid once all cells have been added.
                Grid.Reposition();
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Releases the background asset and clears the texture when the window is hidden.
            if (BgAsset != null)
            {
                BgAsset.Destroy();
                BgTexture.mainTexture = null;
            }
        }

        private void createRewardUI(List<GameHelper.RewardItem> rewardList, bool showTag)
        {
            for (int i = 0, len = rewardList.Count; i < len; i++)
            {
                createRewardUI(rewardList[i], showTag);
            }
        }

        private void createRewardUI(GameHelper.RewardItem reward, bool showTag)
        {
            // Clones the prefab under `Grid`. Passing `!showTag` as `showCount` hides the count on
            // tagged cells.
            GameObject go = NGUITools.AddChild(Grid.gameObject, RewardPrefab.gameObject);
            UI_Idol_GoodItemDrop goodItem = go.GetComponent<UI_Idol_GoodItemDrop>();
            goodItem.ShowItem(reward.ItemID, reward.ItemCount, reward.HoldTime, !showTag, false, false, false);
            itemList.Add(goodItem);
            goodItem.ShowActivityTag(showTag);
            go.SetActive(true);
        }

        #region 得分计算
        /// <summary>
        /// Returns the full score for one music mode and difficulty. `difficuty` is a 1-based star
        /// value turned into a 0-based index, and 0 is left as 0, so stars 0 and 1 both read index
        /// 0. For example, mode 2 with difficulty 3 reads `TotalScoreAudition[2]`.
        /// </summary>
        public static int GetTotalScore(MusicData Data, byte f_MusicMode, byte difficuty)
        {
            if (difficuty > 0)
                difficuty--;
            int score = 0;
            switch (f_MusicMode)
            {
                case 1:
                    {
                        score = Data.TotalScoreBubble[difficuty];
                    }
                    break;
                case 2:
                    {
                        score = Data.TotalScoreAudition[difficuty];
                    }
                    break;
                case 3:
                    {
                        score = Data.TotalScoreDynamic[difficuty];
                    }
                    break;
                case 4:
                    {
                        score = Data.TotalScoreTrack[difficuty];
                    }
                    break;
                // Modes other than 1 to 4 throw, instead of returning a score of 0.
                default:
                    throw new InvalidOperationException("Unknown music mode: " + f_MusicMode);
            }
            return score;
        }
        #endregion
    }
}
