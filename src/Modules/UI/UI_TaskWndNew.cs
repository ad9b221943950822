/*
 * Drives the task window: a row of tabs, each backed by a controller panel (main, gain, active,
 * monthly, lover, family, master), where choosing a tab hides every panel and lets the matching
 * controller fill its own. Tab numbers follow eTaskTagCostum, which counts from 1, while the tag
 * manager's slots count from 0, so every slot lookup subtracts one. Controllers send requests back
 * through the public methods here, which show a wait indicator; the matching reply handler clears
 * it and shows rewards, an error tip or a redraw of the current tab. Messenger listeners and
 * ClientTask/ClientMaster events are attached in OnShowWnd and detached in OnHideWnd, so replies
 * reach the window only while it is shown. Tab red points are keyed by the hash code string of
 * each tab cell, and OnTaskEvent, GetLittleRedPoint and RemoveFromRedPoint must all build that key
 * the same way.
 */
namespace Modules.UI
{
    using System.Collections.Generic;
    using System.Linq;
    using ClientData;
    using Common.Messenger;
    using UnityEngine;
    using UnityGMClient;

    /// <summary>
    /// Implementing ILittleRedPointable lets the red-point system ask this window where to anchor
    /// each tab's red point and which key drives it.
    /// </summary>
    public class UI_TaskWndNew : UI_AutoSortDepthWnd, ILittleRedPointable
    {
        [SerializeField]
        private GameObject gobackBtn;

        [SerializeField]
        private UI_TagManager tagManager;

        [SerializeField]
        private GameObject tagMaster;

        [SerializeField]
        private MainTaskCtrl mainTaskCtrl;

        [SerializeField]
        private ActiveTaskCtrl activeTaskCtrl;

        [SerializeField]
        private RandomTaskCtrl randomTaskCtrl;

        [SerializeField]
        private CoupleQuestCtrl coupleTaskCtrl;

        [SerializeField]
        private FamilyQuestCtrl familyTaskCtrl;

        [SerializeField]
        private MonthlyTaskCtrl monthlyTaskCtrl;

        [SerializeField]
        private MasterTaskCtrl masterTaskCtrl;

        [SerializeField]
        private GameObject BtnHelp;

        [SerializeField]
        private UITextureEx main_bg;

        /// <summary>
        /// Replaced by the window data's ExData in OnShowWnd when one is passed; only its tagIndex
        /// is read, to pick the opening tab.
        /// </summary>
        private TaskExtendData currExtendData = new TaskExtendData();

        /// <summary>
        /// The eTaskTagCostum value (from 1) of the tab on screen; reply handlers pass it back to
        /// OnChooseTagTaskHandle to redraw the same tab after a change.
        /// </summary>
        private int CurrTagIndex;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_task; }
        }

        public override void RegisterMessage()
        {
            // These two ClientMaster events are tied to RegisterMessage/RemoveMessage rather than
            // to show and hide, unlike the listeners added in OnShowWnd.
            ClientMaster.Singleton.NotifyDismiss += DismissRes;
            ClientMaster.Singleton.NotifyMemberOut += NotifyMemberOut;
        }

        public override void RemoveMessage()
        {
            ClientMaster.Singleton.NotifyDismiss -= DismissRes;
            ClientMaster.Singleton.NotifyMemberOut -= NotifyMemberOut;
        }

        private void DismissRes()
        {
            // A dissolved group is handled as the player leaving it, so the same Master-tab
            // teardown runs.
            UIMessageMgr.ShowMessageTips(Localization.Get("师门已解散"));
            this.NotifyMemberOut(true);
        }

        private void NotifyMemberOut(bool isSelf)
        {
            // Acts only when the player who left is the local one and the Master tab is on screen;
            // in any other case the tag's visibility is left as it is.
            if (isSelf && (int) eTaskTagCostum.Master == this.CurrTagIndex)
            {
                this.tagMaster.SetActive(false);
                // Asks the UIGrid to lay the remaining tabs out again, so the hidden Master tab
                // leaves no gap, before the view falls back to Main.
                this.tagManager.GetComponent<UIGrid>().repositionNow = true;
                this.SelectTag((int) eTaskTagCostum.Main);
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            main_bg.SetMainTexture("Task", "task_bg");
            UIEventListener.Get(this.gobackBtn).onClick = this.ClockCoBackBtn;
            UIEventListener.Get(this.BtnHelp).onClick = this.OnHelpClick;
            // The monthly quest info is requested once, on awake. Its reply refreshes the window
            // (RefreshTaskInfo), which shows the Monthly tag while an activity runs.
            ClientTask.Singleton.SendMsgGetMonthlyQuestInfo();
            MasterInfo info = ClientMaster.Singleton.MasterInfo;
            // The Master tab shows only when the player belongs to a group (nonzero ID) and is not
            // its leader; a null MasterInfo hides it.
            tagMaster.SetActive(info != null && info.m_nID != 0 && !info.SelfIsLeader);

            // Keeps the currency bar corners and the content containers clear of the screen's
            // safe-area insets: the tab column is pushed in from the left edge, each tab's content
            // container from the right.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency_New/Panel_33/Anchor_TL"), ESafeArea.Left, null);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency_New/Panel_33/Anchor_TR"), ESafeArea.Right, new List<string>()
            {
                "CurrencyRoot/Sprite_TopCurrencyBG",
            }, false, ESafeAreaOffset.All);

            SafeArea.AddComponent(transform.Find("Panel_33/AnchorCenter/ContainerLeft"), ESafeArea.Left, null);
            SafeArea.AddComponent(transform.Find("Panel_33/AnchorCenter/ContainerMainNode"), ESafeArea.Right, null);
            SafeArea.AddComponent(transform.Find("Panel_33/AnchorCenter/ContainerActive"), ESafeArea.Right, null);
            SafeArea.AddComponent(transform.Find("Panel_33/AnchorCenter/ContainerLover"), ESafeArea.Right, null);
            SafeArea.AddComponent(transform.Find("Panel_33/AnchorCenter/ContainerFamily"), ESafeArea.Right, null);
            SafeArea.AddComponent(transform.Find("Panel_33/AnchorCenter/ContainerGain"), ESafeArea.Right, null);
            SafeArea.AddComponent(transform.Find("Panel_33/AnchorCenter/ContainerMonthly"), ESafeArea.Right, null);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Each listener here has a removal in OnHideWnd with the same event name string,
            // including "RefreshTasnkWndTagStatus"; a name that differs in either place leaves a
            // handler attached after hide.
            Messenger<KeyCtrl, bool>.AddListener("RefreshMainTaskShow", this.RefreshMainInfo);
            Messenger<GameMsg_S2C_SubmitQuestRes>.AddListener("SubmitQuestRes", this.SubmitQuestRes);
            Messenger<GameMsg_S2C_GetQuestRewardRes>.AddListener("GetActiveBoxRewardRes", this.GetRewardBoxRes);
            Messenger<RandomItemCtrl, bool>.AddListener("RefreshRandomStatus", this.RefreshRandomItemStatus);
            Messenger<GameMsg_S2C_DeleteRandQuestRes>.AddListener("DeleteRandomTaskRes", this.DeleteRandomTaskRes);
            Messenger<GameMsg_S2C_RandQuestRes>.AddListener("RandQuestRes", this.RefreshRandTaskRes);
            Messenger<GameMsg_S2C_RandCoupleQuestRes>.AddListener("RandomCoupleQuestRes", this.RandomCoupleQuestRes);
            Messenger.AddListener("RefreshTaskInfo", this.RefreshTaskInfo);
            Messenger.AddListener("RefreshTasnkWndTagStatus", this.RefreshWndStatusAfterBreakMarriage);
            Messenger<GameMsg_S2C_RefreshCoupleQuestRes>.AddListener("RefreshCoupleQuestRes", this.RefreshCoupleQuestRes);
            ClientMaster.Singleton.NotifyMasterConsume += NotifyMasterConsume;
            ClientMaster.Singleton.GetAccumuActiveRewardRes += GetAccumuActiveRewardRes;
            this.tagManager.onChooseHandle += this.OnClickTag;
            // The Lover tab needs both a marriage and the couple quest switch;
            // RefreshLoveTagStatus combines the two.
            this.RefreshLoveTagStatus(ClientCouple.Singleton.IsMarried);
            var familyOpen = ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Family);
            tagManager.SetTagStatus((int)eTaskTagCostum.Family - 1, familyOpen);
            // Opening tab: ExData's tagIndex when given; otherwise Active once every gain task is
            // done, else Gain. For example, with no ExData and IsGainTaskAllDone() true,
            // CurrTagIndex becomes Active.
            if (wndData != null && wndData.ExData != null)
            {
                this.currExtendData = wndData.ExData as TaskExtendData;
                // The choice is also written to ClientTask.CurrSelectQuestIndex, which
                // OnChooseTagTaskHandle keeps in step with CurrTagIndex on every switch.
                ClientTask.CurrSelectQuestIndex = this.currExtendData.tagIndex;
                this.CurrTagIndex = ClientTask.CurrSelectQuestIndex;
            }
            else
            {
                this.CurrTagIndex = ClientTask.Singleton.IsGainTaskAllDone() ? (int) eTaskTagCostum.Active : (int) eTaskTagCostum.Gain;
            }

            this.SelectTag(this.CurrTagIndex);
            // The Monthly tab stays visible only while a monthly activity ID exists;
            // RefreshTaskInfo checks again after the monthly info reply arrives.
            tagManager.SetTagStatus((int) eTaskTagCostum.Monthly - 1,
                ClientTask.Singleton.GetMonthlyTaskActivityID().HasValue);
            ClientTask.Singleton.TaskChangeEvent += OnTaskEvent;
        }

        /// <summary>
        /// The bool argument is overwritten at once; each tab's red point is recomputed from its
        /// own ClientTask query, so any task change refreshes all six. Master is not handled here,
        /// because its point takes IsMasterTaskRedPointShow directly in GetLittleRedPoint.
        /// </summary>
        private void OnTaskEvent(bool add)
        {
            add = ClientTask.Singleton.HasRewardsToReceive_MainTask();
            // The key is the tab cell's hash code as a string, the same key GetLittleRedPoint
            // registers, so Show reaches the matching point.
            LittleRedPointManager.Singleton.Show(tagManager.TagArray[(int)eTaskTagCostum.Main - 1].m_Cell.GetHashCode().ToString(), add);
            add = ClientTask.Singleton.IsGainTaskRedPointShow();
            LittleRedPointManager.Singleton.Show(tagManager.TagArray[(int)eTaskTagCostum.Gain - 1].m_Cell.GetHashCode().ToString(), add);
            add = ClientTask.Singleton.HasRewardsToReceive_ActiveTask();
            LittleRedPointManager.Singleton.Show(tagManager.TagArray[(int)eTaskTagCostum.Active - 1].m_Cell.GetHashCode().ToString(), add);
            add = ClientTask.Singleton.HasRewardsToReceive_FamilyTask();
            LittleRedPointManager.Singleton.Show(tagManager.TagArray[(int)eTaskTagCostum.Family - 1].m_Cell.GetHashCode().ToString(), add);
            add = ClientTask.Singleton.IsMonthlyTaskRedPointShow();
            LittleRedPointManager.Singleton.Show(tagManager.TagArray[(int)eTaskTagCostum.Monthly - 1].m_Cell.GetHashCode().ToString(), add);
            add = ClientTask.Singleton.HasRewardsToReceive_CoupleTask();
            LittleRedPointManager.Singleton.Show(tagManager.TagArray[(int)eTaskTagCostum.Lover - 1].m_Cell.GetHashCode().ToString(), add);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger<KeyCtrl, bool>.RemoveListener("RefreshMainTaskShow", this.RefreshMainInfo);
            Messenger<GameMsg_S2C_SubmitQuestRes>.RemoveListener("SubmitQuestRes", this.SubmitQuestRes);
            Messenger<GameMsg_S2C_GetQuestRewardRes>.RemoveListener("GetActiveBoxRewardRes", this.GetRewardBoxRes);
            Messenger<RandomItemCtrl, bool>.RemoveListener("RefreshRandomStatus", this.RefreshRandomItemStatus);
            Messenger<GameMsg_S2C_DeleteRandQuestRes>.RemoveListener("DeleteRandomTaskRes", this.DeleteRandomTaskRes);
            Messenger<GameMsg_S2C_RandQuestRes>.RemoveListener("RandQuestRes", this.RefreshRandTaskRes);
            Messenger<GameMsg_S2C_RandCoupleQuestRes>.RemoveListener("RandomCoupleQuestRes", this.RandomCoupleQuestRes);
            Messenger.RemoveListener("RefreshTaskInfo", this.RefreshTaskInfo);
            Messenger.RemoveListener("RefreshTasnkWndTagStatus", this.RefreshWndStatusAfterBreakMarriage);
            Messenger<GameMsg_S2C_RefreshCoupleQuestRes>.RemoveListener("RefreshCoupleQuestRes",
                this.RefreshCoupleQuestRes);
            ClientMaster.Singleton.NotifyMasterConsume -= NotifyMasterConsume;
            ClientMaster.Singleton.GetAccumuActiveRewardRes -= GetAccumuActiveRewardRes;
            this.tagManager.onChooseHandle -= this.OnClickTag;
            KeyCtrl.count = 0;
            // Only the main and gain (random) controllers are cleared on hide; the other panels
            // are only hidden, on the next tab switch.
            if (null != this.mainTaskCtrl)
            {
                this.mainTaskCtrl.Clear();
            }

            if (null != this.randomTaskCtrl)
            {
                this.randomTaskCtrl.Clear();
            }
            ClientTask.Singleton.TaskChangeEvent -= OnTaskEvent;
            // Drops the red-point drive of every tab cell, using the same hash code keys that
            // GetLittleRedPoint registered.
            RemoveFromRedPoint();
        }

        void RemoveFromRedPoint()
        {
            foreach (var tagItem in this.tagManager.TagArray)
            {
                LittleRedPointManager.Singleton.RemoveEventDrive(tagItem.m_Cell.GetHashCode().ToString());
            }
        }

        private void SelectTag(int index)
        {
            // Moves the tag manager's highlight (slot = index - 1) and then shows that tab's
            // content directly, so a tab picked in code gets the same panel change as a click.
            this.tagManager.SetSelectedIndex(index - 1);
            this.OnChooseTagTaskHandle(index);
        }

        /// <summary>
        /// The tag manager counts its tabs from 0, eTaskTagCostum from 1.
        /// </summary>
        private void OnClickTag(int slot)
        {
            this.OnChooseTagTaskHandle(slot + 1);
        }

        private void RefreshWndStatusAfterBreakMarriage()
        {
            // If the Lover tab is on screen, the view moves to Main before that tab is hidden, so
            // no panel is left showing under a hidden tab.
            if ((int) eTaskTagCostum.Lover == this.CurrTagIndex)
            {
                this.SelectTag((int) (eTaskTagCostum.Main));
            }

            this.RefreshLoveTagStatus(false);
        }

        private void RefreshLoveTagStatus(bool active)
        {
            // The tab shows only when the couple quest feature switch is open and the caller's
            // flag is true; either one false hides it.
            active = ClientPlayer.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_CoupleQuest) && active;
            this.tagManager.SetTagStatus((int) eTaskTagCostum.Lover - 1, active);
        }

        /// <summary>
        /// All seven panels are hidden first, so at most one is visible afterwards; an index
        /// matching no branch leaves every panel hidden. The controller gets this window so it can
        /// call the request methods below.
        /// </summary>
        private void OnChooseTagTaskHandle(int index)
        {
            this.mainTaskCtrl.HidePanel();
            this.activeTaskCtrl.HidePanel();
            this.monthlyTaskCtrl.HidePanel();
            masterTaskCtrl.HidePanel();
            this.coupleTaskCtrl.HidePanel();
            this.familyTaskCtrl.HidePanel();
            this.randomTaskCtrl.HidePanel();
            ClientTask.CurrSelectQuestIndex = index;
            this.CurrTagIndex = index;
            if ((int)eTaskTagCostum.Main == index)
            {
                this.mainTaskCtrl.ChooseHandle(this);
            }
            else if ((int)eTaskTagCostum.Gain == index)
            {
                // The Gain tab is backed by the random task controller.
                this.randomTaskCtrl.ChooseHandle(this);
            }
            else if ((int)eTaskTagCostum.Active == index)
            {
                this.activeTaskCtrl.ChooseHandle(this);
            }
            else if ((int)eTaskTagCostum.Monthly == index)
            {
                this.monthlyTaskCtrl.ChooseHandle(this);
            }
            else if ((int) eTaskTagCostum.Lover == index)
            {
                this.coupleTaskCtrl.ChooseHandle(this);
            }
            else if ((int) eTaskTagCostum.Family == index)
            {
                this.familyTaskCtrl.ChooseHandle(this);
            }
            else if ((int) eTaskTagCostum.Master == index)
            {
                masterTaskCtrl.ChooseHandle(this);
            }
        }

        private void ClockCoBackBtn(GameObject go)
        {
            this.Close();
            // Resets the shared task selection to Main with key level 0 before going back to the
            // window recorded in PreUIID.
            ClientTask.CurrSelectQuestIndex = (int) eTaskTagCostum.Main;
            ClientTask.CurrSelectKeyLevel = 0;
            UIManager.ShowUISync(PreUIID, UIID, true, null, UIID);
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.Task, UIFlag.none);
        }

        private void RefreshMainInfo(KeyCtrl ctr, bool isRefreshSlider)
        {
            // The isRefreshSlider flag is not used; nothing happens when the key has no config.
            var keyConfig = ctr.Config;
            if (null != keyConfig)
            {
                this.mainTaskCtrl.RefreshKeyStatus(ctr);
                this.mainTaskCtrl.RefreshInfo(keyConfig);
            }
        }

        private void RefreshRandomItemStatus(RandomItemCtrl ctrl, bool isMoveForward)
        {
            Debug.Log("RefreshRandomItemStatus");
        }

        /// <summary>
        /// Request/reply pair: the wait indicator shown here stays up until SubmitQuestRes clears
        /// it, which it does even for a null reply or an error code.
        /// </summary>
        public void SendMsgSubmitQuest(uint questId)
        {
            ClientTask.Singleton.SendMsgSubmitQuest(questId);
            UIMessageMgr.ShowMsgWait(true);
        }

        private void SubmitQuestRes(GameMsg_S2C_SubmitQuestRes msg)
        {
            if (null != msg)
            {
                if (msg.m_nMsgCode == 0)
                {
                    // Rewards come from the client's own quest reward data for the returned quest
                    // ID, not from the reply; each becomes a RewardItemElem with m_nMatune set to
                    // 0.
                    var rewards = ClientTask.Singleton.GetQuestRewardById(msg.m_nQuestID);
                    var rewardItemElemList = new List<RewardItemElem>();
                    for (int i = 0, cnt = rewards.Count; i < cnt; i++)
                    {
                        var elem = new RewardItemElem();
                        elem.m_nItemID = rewards[i].ItemID;
                        elem.m_nCount = rewards[i].Count;
                        elem.m_nMatune = 0;
                        rewardItemElemList.Add(elem);
                    }

                    UIManager.ShowUISync(UIFlag.ui_item_reward, rewardItemElemList);
                    // The current tab is redrawn so the submitted quest's new state is shown
                    // behind the reward window.
                    this.OnChooseTagTaskHandle(this.CurrTagIndex);
                }
                else
                {
                    // A nonzero code is shown as a tip looked up by the code's ID.
                    UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                }
            }

            UIMessageMgr.ShowMsgWait(false);
        }

        public void GetRewardBox(uint val)
        {
            ClientTask.Singleton.SendMsgGetQuestReward(val);
            UIMessageMgr.ShowMsgWait(true);
        }

        public void GetRewardBoxRes(GameMsg_S2C_GetQuestRewardRes msg)
        {
            if (null != msg)
            {
                if (msg.m_nMsgCode == 0)
                {
                    // The returned activeness score both marks the box as claimed and keys the
                    // Config_t_active row holding its rewards.
                    this.activeTaskCtrl.RefreshBoxStatusByVal(msg.m_nActivenessScore);
                    var config = Config_t_active.Singleton.GetConfig(msg.m_nActivenessScore);
                    if (null != config)
                    {
                        // A Boy role gets the male reward list and any other sex the female one;
                        // nothing is shown if no config row matches the score.
                        var finalRewards =
                            GameHelper.ParseRewardItems(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy
                                ? config.f_RewardMale
                                : config.f_RewardFemale);
                        UIManager.ShowUISync(UIFlag.ui_item_reward, finalRewards);
                    }
                }
                else
                {
                    // Unlike the other handlers, this failure path shows the code's text as the
                    // tip instead of looking it up by ID.
                    UIMessageMgr.ShowMessageTips(msg.m_nMsgCode.ToString());
                }
            }

            UIMessageMgr.ShowMsgWait(false);
        }

        public void DeleteRandomTask(uint id)
        {
            ClientTask.Singleton.SendMsgDeleteRandQuest(id);
            UIMessageMgr.ShowMsgWait(true);
        }

        private void DeleteRandomTaskRes(GameMsg_S2C_DeleteRandQuestRes msg)
        {
            if (null != msg)
            {
                if (msg.m_nMsgCode == 0)
                {
                    // A successful delete redraws the current tab so the removed task disappears.
                    this.OnChooseTagTaskHandle(this.CurrTagIndex);
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                }
            }

            UIMessageMgr.ShowMsgWait(false);
        }

        public void RefreshRandTask()
        {
            ClientTask.Singleton.SendMsgRandQuest();
            UIMessageMgr.ShowMsgWait(true);
        }

        private void RefreshRandTaskRes(GameMsg_S2C_RandQuestRes msg)
        {
            // Success shows nothing here; only a nonzero code gives a tip, and the wait indicator
            // is cleared in every case.
            if (null != msg && msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }

            UIMessageMgr.ShowMsgWait(false);
        }

        public void RandomCoupleQuest()
        {
            ClientTask.Singleton.SendMsgRandomCoupleQuest();
            UIMessageMgr.ShowMsgWait(true);
        }

        private void RandomCoupleQuestRes(GameMsg_S2C_RandCoupleQuestRes msg)
        {
            if (null != msg && msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }

            UIMessageMgr.ShowMsgWait(false);
        }

        public void RefreshCoupleQuest(uint questId, bool isMaxQua)
        {
            // isMaxQua is sent as m_bMaxQuality together with the quest ID in a single request.
            var msg = new GameMsg_C2S_RefreshCoupleQuest();
            msg.m_nQuestID = questId;
            msg.m_bMaxQuality = isMaxQua;
            ClientTask.Singleton.SendMsgRefreshCoupleQuest(msg);
            UIMessageMgr.ShowMsgWait(true);
        }

        private void RefreshCoupleQuestRes(GameMsg_S2C_RefreshCoupleQuestRes res)
        {
            // On success the couple quest tips window is closed; a nonzero code is shown as text.
            if (res.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTips(res.m_nMsgCode.ToString());
            }
            else
            {
                UIManager.HideUIWnd(UIFlag.ui_couple_quest_tips);
            }

            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Runs when "RefreshTaskInfo" fires, for example after the monthly info requested on awake
        /// arrives: it re-checks the Monthly tab's visibility, then redraws the current tab.
        /// </summary>
        private void RefreshTaskInfo()
        {
            tagManager.SetTagStatus((int) eTaskTagCostum.Monthly - 1, ClientTask.Singleton.GetMonthlyTaskActivityID().HasValue);
            this.OnChooseTagTaskHandle(this.CurrTagIndex);
        }

        private void NotifyMasterConsume(Config_t_consume.eConsumeItemType consumeItemType)
        {
            // Any consumed item type refreshes the master box.
            masterTaskCtrl.RefreshBox();
        }

        private void GetAccumuActiveRewardRes(ushort activeId)
        {
            // The master active row is found by matching f_ActiveValue to the returned ID; its
            // reward list is chosen by the role's sex in the same way as for the active box.
            var table = Config_t_master_active.Singleton.Array.FirstOrDefault(s => s.f_ActiveValue == activeId);
            var rewardItemElemList =
                GameHelper.ParseRewardItems(ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy
                    ? table.f_RewardMale
                    : table.f_RewardFemale);
            UI_ItemRewardWnd.Create(rewardItemElemList);
            masterTaskCtrl.RefreshBox();
        }
        
        /// <summary>
        /// Yields one red point per tab, seven in all, each anchored on the tab cell's transform.
        /// The first six use the cell hash code keys that OnTaskEvent and RemoveFromRedPoint use;
        /// the Master point takes ClientTask.IsMasterTaskRedPointShow instead.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.Task,
                this.tagManager.TagArray[(int) eTaskTagCostum.Main - 1].m_Cell.transform, 100, new Vector3(63, 0, 0),
                this.tagManager.TagArray[(int) eTaskTagCostum.Main - 1].m_Cell.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Task,
                this.tagManager.TagArray[(int) eTaskTagCostum.Active - 1].m_Cell.transform, 100, new Vector3(63, 0, 0),
                this.tagManager.TagArray[(int) eTaskTagCostum.Active - 1].m_Cell.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Task, this.tagManager.TagArray[(int)eTaskTagCostum.Monthly - 1].m_Cell.transform,
                100, new Vector3(63, 0, 0),
                this.tagManager.TagArray[(int) eTaskTagCostum.Monthly - 1].m_Cell.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Task,
                this.tagManager.TagArray[(int)eTaskTagCostum.Lover - 1].m_Cell.transform,
                100, new Vector3(63, 0, 0),
                this.tagManager.TagArray[(int)eTaskTagCostum.Lover - 1].m_Cell.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Task, this.tagManager.TagArray[(int) eTaskTagCostum.Family - 1].m_Cell.transform,
                100, new Vector3(63, 0, 0),
                this.tagManager.TagArray[(int) eTaskTagCostum.Family - 1].m_Cell.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Task,
                this.tagManager.TagArray[(int)eTaskTagCostum.Gain - 1].m_Cell.transform,
                100, new Vector3(63, 0, 0),
                this.tagManager.TagArray[(int)eTaskTagCostum.Gain - 1].m_Cell.GetHashCode().ToString());
            yield return new LittleRedPoint(eFuncOpenKey.Task,
                this.tagManager.TagArray[(int)eTaskTagCostum.Master - 1].m_Cell.transform,
                100, new Vector3(63, 0, 0),
                ClientTask.Singleton.IsMasterTaskRedPointShow);
            // As this is an iterator, the initial red-point refresh runs only when the caller
            // enumerates past the last point; stopping early skips it.
            OnTaskEvent(true);
        }
    }
}
