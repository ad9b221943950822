/*
 * Shows the detail popup for one idol-road level's current event. On show it counts how many of
 * the level's events are done, picks the event to display, and fills in the requirement text, the
 * clear condition, the reward preview and the progress toggles. `Config` and `curStep` are set in
 * `OnShowWnd`, and `RefreshStartUI`, `OnStartClick` and `EnterIdolWaitRoom` later read them to
 * find the same event, so those methods rely on a show having run first. Button clicks send
 * enter-room or claim requests through `ClientIdol`, and the messenger listeners bring the replies
 * back to redraw the start area, close the window or enter the waiting room. For timed events a
 * once-per-second invoke of `refreshTimeLabel` counts down to the end time and redraws the start
 * area when the time runs out.
 */
using ClientData;
using Common;
using Common.Messenger;
using Dance;
using Dance.MusicTool;
using Room;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolRoad_CityEventWnd : UI_PopupWnd
    {
        [SerializeField] UITexture BgTexture;
        [SerializeField] UITexture EventTexture;
        [SerializeField] UILabel Title;
        /// <summary>
        /// Its sprite is switched between "enter_room" and "speedup" in `OnShowWnd`, depending on
        /// the event type.
        /// </summary>
        [SerializeField] UISprite BtnStart;    //通关/加速
        [SerializeField] GameObject BtnGetReward;
        [SerializeField] UILabel TimeDownLabel;
        [SerializeField] UIScrollView ScrollView;
        /// <summary>
        /// Cloned into `Grid` once per reward shown.
        /// </summary>
        [SerializeField] UI_Idol_GoodItemDrop RewardPrefab;
        [SerializeField] UIGrid Grid;

        /// <summary>
        /// Holds one toggle per event of the level. `RefreshFinishdEventCount` turns on as many
        /// toggles as events are finished, starting from the first.
        /// </summary>
        [SerializeField] private UIToggle[] FootToggleArray;

        [SerializeField] UILabel EventName;
        [SerializeField] UILabel EventDesc;
        [SerializeField] UILabel Require;
        [SerializeField] UILabel RequireDesc;
        [SerializeField] UILabel Title3;
        [SerializeField] UILabel Content3;
        [SerializeField] UILabel RewardPrevious;
        /// <summary>
        /// Loaded in `OnShowWnd` and released in `OnHideWnd`. `OnHideWnd` sets this field back to
        /// null, so the next show loads the background again.
        /// </summary>
        private ImageAssetItem BgAsset;
        private ImageAssetItem EventTextureAsset;

        /// <summary>
        /// Keeps the reward cells cloned by `createRewardUI`, so the next show can destroy them
        /// before it builds new ones.
        /// </summary>
        private List<UI_Idol_GoodItemDrop> itemList = new List<UI_Idol_GoodItemDrop>();
        /// <summary>
        /// The level shown, taken from the window data. Its `EventList` is indexed by `curStep`.
        /// </summary>
        private Item_t_idolroad_level Config;
        /// <summary>
        /// Index into `Config.EventList` of the event on display. The start button, the countdown
        /// and the room entry all act on this event.
        /// </summary>
        private int curStep;
        /// <summary>
        /// Reused by `refreshTimeLabel` each second instead of making a new builder on every tick.
        /// </summary>
        private StringBuilder builder = new StringBuilder();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_cityevent;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // The lambda drops the clicked `GameObject`, because `OnStartClick` takes no
            // parameter.
            UIEventListener.Get(BtnStart.gameObject).onClick = (go) =>
            {
                OnStartClick();
            };
            UIEventListener.Get(BtnGetReward).onClick = OnGetRewardClick;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (BgAsset == null)
            {
                BgAsset = new ImageAssetItem("UI_BG/", "IdolBottomBg");
                BgAsset.Load(() =>
                {
                    BgTexture.mainTexture = BgAsset.TexObject;
                });
            }
            if (wndData != null && wndData.ExData != null)
            {
                // `ExData` is expected to be the level config. The `as` cast yields null for any
                // other type.
                Config = wndData.ExData as Item_t_idolroad_level;
                var list = Config.EventList;
                // `curStep` first counts finished events, so it points at the next unfinished one.
                // For example, with the first two of three done, `curStep` becomes 2 and the third
                // event is shown.
                curStep = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    if (CSingleton<ClientIdol>.Singleton.HasDoneEvent(list[i].f_EventID))
                    {
                        curStep++;
                    }
                }
                RefreshFinishdEventCount(curStep);
                // When all three are done, the loop leaves `curStep` at the last event of type 0,
                // because later matches overwrite earlier ones. For example, types [1, 0, 0] give
                // index 2.
                if (curStep == 3)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].f_Event_Type == 0)
                        {
                            curStep = i;
                        }
                    }
                }
                var curEvent = list[curStep];
                EventName.text = curEvent.f_Event_Name;
                EventDesc.text = curEvent.f_Event_Desc;
                Title.text = curEvent.f_Event_Name;
                // The first format takes one value, the player count. The second takes three: a
                // prefix, the required level and the current level.
                string decFomat0 = Localization.Get("参与人数：至少{0}人");
                string decFomat1 = Localization.Get("偶像等级：{0}{1}级(当前{2}级)");
                StringBuilder requireSb = new StringBuilder();
                // Type 0 events are entered through a room and compared against the average level
                // of the group's members. Type 1 events are timed and compared against the
                // player's own idol level.
                if (curEvent.f_Event_Type == 0)
                {
                    BtnStart.spriteName = "enter_room";
                    requireSb.Append(string.Format(decFomat0, curEvent.f_PeopleNum));
                    requireSb.Append("\n");
                    int totalLevel = 0;
                    List<ClientIdolMemberInfo> memberInfoList = CSingleton<ClientIdol>.Singleton.groupInfo.GetMemberList();
                    for (int j = 0, len = memberInfoList.Count; j < len; j++)
                    {
                        totalLevel += memberInfoList[j].idolLevel;
                    }
                    // Integer average of member levels, e.g. levels 10, 11, 12 give 33 / 3 = 11;
                    // an empty member list shows 0.
                    requireSb.Append(string.Format(decFomat1, Localization.Get("平均"), curEvent.f_IdolLevel_Ave, memberInfoList.Count > 0 ? totalLevel / memberInfoList.Count : 0));
                }
                else if (curEvent.f_Event_Type == 1)
                {
                    BtnStart.spriteName = "speedup";
                    // An empty prefix is passed here, since this requirement refers to the
                    // player's own level and not an average.
                    requireSb.Append(string.Format(decFomat1, "", curEvent.f_IdolLevel_Ave, CSingleton<ClientIdol>.Singleton.roleInfo.idolLevel));
                }
                RequireDesc.text = requireSb.ToString();
                // This call must come after `curStep` is chosen, since `RefreshStartUI` reads
                // `Config.EventList[curStep]`.
                RefreshStartUI();
                // A new asset is created on every show. The loaded texture is assigned in the
                // callback, once loading finishes.
                EventTextureAsset = new ImageAssetItem("IdolRoad/", curEvent.f_EventRes);
                EventTextureAsset.Load(() =>
                {
                    EventTexture.mainTexture = EventTextureAsset.TexObject;
                });
                //创建奖励
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i] != null)
                    {
                        NGUITools.Destroy(itemList[i].gameObject);
                    }
                }
                itemList.Clear();
                // When activity config 50 is open at the current server time, the first reward
                // parsed from the event's special drop is added first, shown with the activity
                // tag.
                Item_t_activity ac = Config_t_activity.Singleton.GetConfig(50);
                if (ac != null && ac.IsOpen(CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime))
                {
                    var vipReward = GameHelper.ParseRewards(Config_t_drop.Singleton.GetConfig(curEvent.f_SpecialDrop).f_ItemId);
                    if (vipReward.Count > 0)
                    {
                        createRewardUI(vipReward[0], true);
                    }
                }
                // Finished events preview the regular rewards. Unfinished events preview the
                // first-clear rewards when that list is non-empty, and the regular rewards
                // otherwise.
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
                // Runs after every cell is added, so the grid lays out the full set at once.
                Grid.Reposition();
            }
        }

        public override void OnHideWnd()
        {
            // Releases both textures and stops the countdown, so `refreshTimeLabel` does not keep
            // ticking while the window is hidden.
            base.OnHideWnd();
            if (BgAsset != null)
            {
                BgAsset.Destroy();
                BgAsset = null;
                BgTexture.mainTexture = null;
            }
            if (EventTextureAsset != null)
            {
                EventTextureAsset.Destroy();
                EventTexture.mainTexture = null;
            }
            if (IsInvoking("refreshTimeLabel"))
            {
                CancelInvoke("refreshTimeLabel");
            }
        }

        /// <summary>
        /// Each listener added here is removed in `RemoveMessage` with the same message name and
        /// handler. The two lists must stay in step.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(@"Str_RefreshIdolEventStartUI", RefreshStartUI);
            Messenger.AddListener(@"Str_GetIdolEventRewardSuccess", GetIdolEventRewardSuccess);
            Messenger.AddListener(@"Str_EnterIdolDanceRoom", EnterIdolWaitRoom);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(@"Str_RefreshIdolEventStartUI", RefreshStartUI);
            Messenger.RemoveListener(@"Str_GetIdolEventRewardSuccess", GetIdolEventRewardSuccess);
            Messenger.RemoveListener(@"Str_EnterIdolDanceRoom", EnterIdolWaitRoom);
        }

        void GetIdolEventRewardSuccess()
        {
            CloseWnd();
        }

        /// <summary>
        /// Passes `ui_idol_road` to `UI_WorldWnd.SetNeedOpenUI`, then enters the idol road waiting
        /// room. The event ID of the shown event is carried in `roomParam.extend.extend`.
        /// </summary>
        void EnterIdolWaitRoom()
        {
            UI_WorldWnd.SetNeedOpenUI(UIFlag.ui_idol_road);
            RoomParam roomParam = new RoomParam();
            roomParam.m_StageName = "IdoDance_Waiting";
            roomParam.extend = new RoomParamExtend();
            roomParam.extend.extend = Config.EventList[curStep].f_EventID;
            AppInterface.RoomModule.EnterRoom(eRoomModel.IdolRoadWaitRoom, roomParam);
        }

        /// <summary>
        /// Starts from the default layout, with the start button shown and the claim button hidden,
        /// then adjusts it for the event type. Type 0 shows the room label and a clear target. Type
        /// 1 shows the duration and, when a timed event is recorded, either a countdown or the
        /// claim button.
        /// </summary>
        void RefreshStartUI()
        {
            BtnGetReward.SetActive(false);
            BtnStart.gameObject.SetActive(true);
            Item_t_idolroad_event curEvent = Config.EventList[curStep];
            if (curEvent.f_Event_Type == 0)
            {
                TimeDownLabel.gameObject.SetActive(true);
                TimeDownLabel.text = Localization.Get("进入房间");
                Title3.text = Localization.Get("通关条件");
                int totalScore = 0;
                if (curEvent.f_MusicID > 0)
                {
                    // The target is filled in once the music data has loaded, so `Content3` keeps
                    // its previous text until then. Nothing is loaded when `f_MusicID` is 0 or
                    // less.
                    BaseDance.LoadMusicData(curEvent.f_MusicID, (asset, musicData) =>
                    {
                        var perform_music = new Item_t_perform_music();
                        perform_music.f_MusicStar = curEvent.f_Difficulty;
                        perform_music.f_MusicMode = curEvent.f_Pattern;
                        totalScore = UI_IdolRoad_EventDetail.GetTotalScore(musicData, perform_music.f_MusicMode, perform_music.f_MusicStar);
                        // The target is `totalScore` times `f_Scores` over 100, in integer math
                        // with the multiplication first. For example, 2000 × 80 / 100 = 1600.
                        Content3.text = string.Format(Localization.Get("总打Call数≥{0}"), totalScore * curEvent.f_Scores / 100);
                    });
                }
            }
            else
            {
                Title3.text = Localization.Get("演出时间");
                Content3.text = curEvent.f_Hours.ToString() + Localization.Get("小时");
                // A nonzero event ID in `IdolRoadInfo` means a timed event is recorded. Its end
                // time `m_nTime` is compared with the saved server time.
                if (CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_nEventID > 0)
                {
                    if (CSingleton<ClientData.ClientPlayer>.Singleton.SavedServerTime <= CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_nTime)
                    {
                        TimeDownLabel.gameObject.SetActive(true);
                        // Fires immediately and then every second, so the label shows the
                        // remaining time without waiting one second first.
                        InvokeRepeating("refreshTimeLabel", 0, 1);
                    }
                    else
                    {
                        // The end time has passed, so the start button and countdown are hidden
                        // and the claim button is shown instead.
                        BtnStart.gameObject.SetActive(false);
                        TimeDownLabel.gameObject.SetActive(false);
                        BtnGetReward.SetActive(true);
                    }
                }
                else
                {
                    TimeDownLabel.gameObject.SetActive(false);
                }
            }
        }

        void refreshTimeLabel()
        {
            // Seconds left until the timed event ends. When this reaches 0 or less, the repeat is
            // cancelled and `RefreshStartUI` redraws the start area, which then shows the claim
            // button.
            long deltime = CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_nTime - CSingleton<ClientData.ClientPlayer>.Singleton.SavedServerTime;
            if (deltime <= 0 && IsInvoking("refreshTimeLabel"))
            {
                CancelInvoke("refreshTimeLabel");
                RefreshStartUI();
            }
            builder.Remove(0, builder.Length);
            // Formats as HH:MM:SS with hours not wrapped at 24. For example, 3725 gives 01:02:05
            // and 90000 gives 25:00:00.
            builder.Append(string.Format("{0:D2}:", deltime / 3600));
            deltime %= 3600;
            builder.Append(string.Format("{0:D2}:", deltime / 60));
            deltime %= 60;
            builder.Append(string.Format("{0:D2}", deltime));
            TimeDownLabel.text = builder.ToString();
        }

        private void createRewardUI(List<GameHelper.RewardItem> rewardList, bool showTag)
        {
            for (int i = 0, len = rewardList.Count; i < len; i++)
            {
                createRewardUI(rewardList[i], showTag);
            }
        }

        /// <summary>
        /// Clones the prefab under `Grid` and records the cell in `itemList`. Activity-tagged cells
        /// pass `showCount` false, so the tag replaces the count.
        /// </summary>
        private void createRewardUI(GameHelper.RewardItem reward, bool showTag)
        {
            GameObject go = NGUITools.AddChild(Grid.gameObject, RewardPrefab.gameObject);
            UI_Idol_GoodItemDrop goodItem = go.GetComponent<UI_Idol_GoodItemDrop>();
            goodItem.ShowItem(reward.ItemID, reward.ItemCount, reward.HoldTime, !showTag, false, false, false);
            itemList.Add(goodItem);
            goodItem.ShowActivityTag(showTag);
            go.SetActive(true);
        }

        /// <summary>
        /// Type 0 needs daily points left before the enter-room request is sent. Type 1 opens the
        /// speed-up window while a recorded timed event is still running; otherwise it checks the
        /// points and the player's own idol level first. The server's replies come back through the
        /// listeners registered in `RegisterMessage`.
        /// </summary>
        private void OnStartClick()
        {
            if (Config != null)
            {
                var item = Config.EventList[curStep];
                if (item.f_Event_Type == 0)
                {
                    if (CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_daily.m_nLeftPoint == 0)
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("你的偶像正能量不足"));
                        return;
                    }
                    CSingleton<ClientIdol>.Singleton.SendMsgIdolEnterRoom(item.f_EventID);
                }
                else if (item.f_Event_Type == 1)
                {
                    if (CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_nEventID > 0
                        && CSingleton<ClientData.ClientPlayer>.Singleton.SavedServerTime <= CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_nTime)
                    {
                        // The event ID is passed as window data, and `UI_IdolRoad_SpeedUpWnd`
                        // hands it on to its items.
                        UIManager.ShowUISync(UIFlag.ui_idol, UIFlag.ui_idol_speedup, UIID, false, item.f_EventID);
                        return;
                    }
                    if (CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_daily.m_nLeftPoint == 0)
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("你的偶像正能量不足"));
                        return;
                    }
                    if (CSingleton<ClientIdol>.Singleton.roleInfo.idolLevel < item.f_IdolLevel_Ave)
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("偶像等级不足"));
                        return;
                    }
                    CSingleton<ClientIdol>.Singleton.SendMsgIdolEnterRoom(item.f_EventID);
                }
            }
        }

        private void OnGetRewardClick(GameObject go)
        {
            CSingleton<ClientIdol>.Singleton.SendMsgGetIdolEventReward();
        }

        /// <summary>
        /// The value is capped at 3, and the first `value` toggles are turned on. For example, 2
        /// turns on toggles 0 and 1 and turns off toggle 2. `FootToggleArray` needs at least as
        /// many entries as `Config.EventIDList`.
        /// </summary>
        public void RefreshFinishdEventCount(int value)
        {
            if (value > 3)
            {
                value = 3;
            }
            for (int i = 0; i < Config.EventIDList.Count; i++)
            {
                FootToggleArray[i].value = i < value;
            }
        }
    }
}
