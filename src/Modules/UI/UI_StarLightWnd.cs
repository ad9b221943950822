/*
 * Drives the star-light activity window. On awake it copies and sorts the level config, requests
 * activity and rank data from ClientActivity, and lets the tag manager switch among the road, task
 * and ranking sub-controls. Server replies come in through Messenger listeners, which
 * RegisterMessage adds and RemoveMessage removes with the same keys and handlers; most replies end
 * by redrawing the current tab through ShowCurrentTypeItem. Reward replies add the claimed level
 * to a local record and open the item-reward window. Ranking rows are fetched 10 per page, and a
 * drag ending near either end of the content scroll view moves one page back or forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.UI
{

    /// <summary>
    /// 星光大道活动界面控制类
    /// </summary>
    public class UI_StarLightWnd : UIWndBase, ILittleRedPointable
    {
        /// <summary>
        /// The chosen tag index is cast directly to StarLightFilter_Main in
        /// OnChooseTagStarLightHandle.
        /// </summary>
        [SerializeField] private UI_TagManager m_StarLightTagManager;

        [SerializeField] private UITexture m_TxBG;

        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnRecharge;
        [SerializeField] private UILabel m_LabelDec;

        [SerializeField] private UI_StarLightRoadCtrl m_RoadCtrl;
        [SerializeField] private UI_StarLightTaskCtrl m_TaskCtrl;
        [SerializeField] private UI_StarLightRaningCtrl m_RaningCtrl;
        [SerializeField] private UIScrollView contentSV;

        [SerializeField] private UIScrollBar scrollBar;
        [SerializeField] private UITexture m_TxBGRank;
        [SerializeField] private GameObject m_BtnBuyLevel;

        /// <summary>
        /// Cached on awake; it picks the male or the female reward column in every reward handler.
        /// </summary>
        private ClientData.Sex_Type m_SelfSex;

        /// <summary>
        /// Values double as tag indices. ShowCurrentTypeItem acts only on Road, Task and Raning.
        /// </summary>
        public enum StarLightFilter_Main
        {
            Mix = 0,
            Road = 1,
            Task = 2,
            Raning = 3,
            Max = 4,
        }

        /// <summary>
        /// Starts on Road; InitWndOnStart selects the tag with this index.
        /// </summary>
        private StarLightFilter_Main m_CurrType = StarLightFilter_Main.Road;

        /// <summary>
        /// Level configs sorted by f_Level. Reward handlers read entry m_nLevel - 1, so level N
        /// maps to index N-1 only when levels run 1, 2, 3… without gaps.
        /// </summary>
        private List<Item_t_activity_starlight_level> m_ListCurGoods = new List<Item_t_activity_starlight_level>();
        private List<Item_t_quest> m_ListCurTask = new List<Item_t_quest>();
        /// <summary>
        /// Keyed by tag. Emptied on show and on every activity-info reply.
        /// </summary>
        private Dictionary<int, Dictionary<int, float>> cachedTagScroll = new Dictionary<int, Dictionary<int, float>>();
        /// <summary>
        /// After RestRankPanel or OnGetPlayerInfoRes this holds ClientActivity's
        /// CurrRowItemDataList itself, so isSelected is written into that shared list.
        /// </summary>
        private List<ClientData.StarLightRankItemData> rankItemDataList = new List<ClientData.StarLightRankItemData>();

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_star_light);
        }

        protected override void SetWndFlag()
        {
            m_UIID = (UIFlag.ui_star_light);
        }

        public List<Item_t_activity_starlight_level> ListCurGoods
        {
            get { return m_ListCurGoods; }
        }

        public List<ClientData.StarLightRankItemData> RankItemDataList
        {
            get { return rankItemDataList; }
        }

        /// <summary>
        /// Content scroll view position at drag start, compared with newVec3 at drag end to find
        /// the drag direction.
        /// </summary>
        private Vector3 originVec3 = Vector3.zero;

        private Vector3 newVec3 = Vector3.zero;
        /// <summary>
        /// Row count of the last rank reply.
        /// </summary>
        private int nowDataCount;

        public int NowDataCount
        {
            get { return nowDataCount; }
        }

        /// <summary>
        /// Role whose character image the ranking shows; the row with this id is flagged selected.
        /// Reset to 0 on hide.
        /// </summary>
        private uint currShowRoleId;

        public uint CurrShowRoleId
        {
            set { currShowRoleId = value; }
        }

        /// <summary>
        /// Wires buttons, drag callbacks and the tag handler first. It then builds the sorted goods
        /// list before requesting data, so reward replies can index it.
        /// </summary>
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_SelfSex = ClientData.ClientPlayer.Singleton.RoleInfo.RoleSex;
            UIEventListener.Get(m_BtnClose).onClick = ClickClose;
            UIEventListener.Get(m_BtnRecharge).onClick = ClickRecharge;
            UIEventListener.Get(m_BtnBuyLevel).onClick = ClickBuyLevel;

            contentSV.onDragFinished = SVDragFinished;
            contentSV.onDragStarted = SVDragStart;
            m_StarLightTagManager.onChooseHandle += OnChooseTagStarLightHandle;
            // Copied into a new list so the sort does not reorder the config's own array.
            m_ListCurGoods = new List<Item_t_activity_starlight_level>(Config_t_activity_starlight_level.Singleton.Array);
            m_ListCurGoods.Sort((a, b) => { return a.f_Level.CompareTo(b.f_Level); });
            ClientData.ClientActivity.Singleton.GetStarAvenueInfo();
            // Requests the first page (page 0) of 10 rank rows. The reply arrives through
            // Activity_OnGetStarAvenueRankRes.
            ClientData.ClientActivity.Singleton.GetStarAvenueRankInfo(10, 0);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string> {"CurrencyRoot/Sprite_TopCurrencyBG"});
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            SetCurrentTagIndex();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            OnShowWndAsync();
            cachedTagScroll.Clear();
        }

        /// <summary> 注册消息</summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Each listener added here must be removed in RemoveMessage with the same key and
            // handler, or it stays subscribed after the window hides.
            Common.Messenger.Messenger<UnityGMClient.ActivityStarAvenue>.AddListener(ClientData.ClientActivity.Activity_GetStarAvenueInfo, this.Activity_GetStarAvenueInfoRes);
            Common.Messenger.Messenger<UnityGMClient.GameMsg_S2C_SubmitQuestRes>.AddListener("SubmitQuestRes", SubmitQuestRes);
            Common.Messenger.Messenger<UnityGMClient.GameMsg_S2C_ActivitySynStarAvenue>.AddListener(ClientData.ClientActivity.Activity_OnSynStarAvenueInfo, Activity_OnSynStarAvenueInfoRes);
            Common.Messenger.Messenger<UnityGMClient.GameMsg_C2S_ActivityStarAvenueReward>.AddListener(ClientData.ClientActivity.Activity_StarAvenueRewardRes, ActivityStarAvenueRewardRes);
            Common.Messenger.Messenger.AddListener(ClientData.ClientActivity.Activity_OnGetStarAvenueRankRes, ActivityOnGetStarAvenueRankRes);
            Common.Messenger.Messenger<ClientData.OtherPlayerInfo>.AddListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
        }

        /// <summary> 移除消息</summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            // The explicit Callback wrapper compares equal to the method group used when adding,
            // since delegate equality uses target and method.
            Common.Messenger.Messenger<UnityGMClient.ActivityStarAvenue>.RemoveListener(ClientData.ClientActivity.Activity_GetStarAvenueInfo, new Common.Messenger.Callback<UnityGMClient.ActivityStarAvenue>(this.Activity_GetStarAvenueInfoRes));
            Common.Messenger.Messenger<UnityGMClient.GameMsg_S2C_SubmitQuestRes>.RemoveListener("SubmitQuestRes", SubmitQuestRes);
            Common.Messenger.Messenger<UnityGMClient.GameMsg_S2C_ActivitySynStarAvenue>.RemoveListener(ClientData.ClientActivity.Activity_OnSynStarAvenueInfo, Activity_OnSynStarAvenueInfoRes);
            Common.Messenger.Messenger<UnityGMClient.GameMsg_C2S_ActivityStarAvenueReward>.RemoveListener(ClientData.ClientActivity.Activity_StarAvenueRewardRes, ActivityStarAvenueRewardRes);
            Common.Messenger.Messenger.RemoveListener(ClientData.ClientActivity.Activity_OnGetStarAvenueRankRes, ActivityOnGetStarAvenueRankRes);
            Common.Messenger.Messenger<ClientData.OtherPlayerInfo>.RemoveListener("GetOtherRoleInfo", OnGetPlayerInfoRes);
        }

        private void SubmitQuestRes(UnityGMClient.GameMsg_S2C_SubmitQuestRes msg)
        {
            // Code 0 is success. Any other code is turned into a string and used as a localization
            // key for the tip.
            if (msg.m_nMsgCode == 0)
            {
                //完成任务弹出获得道具提示
                var item_todo = Config_t_quest.Singleton.GetConfig(msg.m_nQuestID);

                if (item_todo != null)
                {
                    // The tip shows only the first parsed reward, for example "Name+5", so the
                    // quest's reward string for the player's sex must yield at least one item.
                    List<GameHelper.RewardItem> rewardList =
                        m_SelfSex == ClientData.Sex_Type.Male ? GameHelper.ParseRewards(item_todo.f_MaleReward) : GameHelper.ParseRewards(item_todo.f_FemaleReward);

                    var item_ = Config_t_item.Singleton.GetConfig(rewardList[0].ItemID);
                    UIMessageMgr.ShowMessageTips(string.Format("{0}+{1}", item_.f_Name, rewardList[0].ItemCount));

                    // Redraws the current tab so the submitted quest's state refreshes.
                    ShowCurrentTypeItem();
                }
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(msg.m_nMsgCode.ToString()));
            }
        }

        /// <summary>
        /// m_bLight false means the ordinary reward of a level, true the starlight reward. Both
        /// branches record the level, sort the record, convert the config rewards to RewardItemElem
        /// and open the reward window. For example, level 3 reads m_ListCurGoods[2].
        /// </summary>
        private void ActivityStarAvenueRewardRes(UnityGMClient.GameMsg_C2S_ActivityStarAvenueReward res)
        {
            if (res.m_bLight == false)
            {
                // The level is recorded locally and the record kept sorted, so the road control
                // sees it as claimed without waiting for another info reply.
                ClientData.ClientActivity.Singleton.NormalRecord.Add(res.m_nLevel);
                ClientData.ClientActivity.Singleton.NormalRecord.Sort();
                List<GameHelper.RewardItem> rewardList =
                    m_SelfSex == ClientData.Sex_Type.Male ? GameHelper.ParseRewards(m_ListCurGoods[res.m_nLevel - 1].f_OrdinaryRewardM) :
                        GameHelper.ParseRewards(m_ListCurGoods[res.m_nLevel - 1].f_OrdinaryRewardF);
                List<UnityGMClient.RewardItemElem> rewardItemElem = new List<UnityGMClient.RewardItemElem>();

                for (int i = 0; i < rewardList.Count; i++)
                {
                    UnityGMClient.RewardItemElem elem = new UnityGMClient.RewardItemElem();
                    // The config count is cast to uint for the network reward element; m_nMatune
                    // is always 0 here.
                    elem.m_nCount = (uint)rewardList[i].ItemCount;
                    elem.m_nItemID = rewardList[i].ItemID;
                    elem.m_nMatune = 0;
                    rewardItemElem.Add(elem);
                }

                UIManager.ShowUISync(UIFlag.ui_item_reward, rewardItemElem);
            }
            else
            {
                ClientData.ClientActivity.Singleton.RedRecord.Add(res.m_nLevel);
                ClientData.ClientActivity.Singleton.RedRecord.Sort();
                List<GameHelper.RewardItem> rewardList =
                    m_SelfSex == ClientData.Sex_Type.Male ? GameHelper.ParseRewards(m_ListCurGoods[res.m_nLevel - 1].f_StarlightRewardM) :
                        GameHelper.ParseRewards(m_ListCurGoods[res.m_nLevel - 1].f_StarlightRewardF);
                List<UnityGMClient.RewardItemElem> rewardItemElem = new List<UnityGMClient.RewardItemElem>();

                for (int i = 0; i < rewardList.Count; i++)
                {
                    UnityGMClient.RewardItemElem elem = new UnityGMClient.RewardItemElem();
                    elem.m_nCount = (uint)rewardList[i].ItemCount;
                    elem.m_nItemID = rewardList[i].ItemID;
                    elem.m_nMatune = 0;
                    rewardItemElem.Add(elem);
                }

                UIManager.ShowUISync(UIFlag.ui_item_reward, rewardItemElem);
            }

            // Notifies StarLightEvent subscribers with false after a claim; no subscribers means
            // no call. The road panel then redraws.
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientActivity>.Singleton.StarLightEvent?.Invoke(false);
            m_RoadCtrl.RefreshPanel();
        }

        /// <summary>
        /// A sync push carries the new level; road data is rebuilt from it before the current tab
        /// redraws.
        /// </summary>
        private void Activity_OnSynStarAvenueInfoRes(UnityGMClient.GameMsg_S2C_ActivitySynStarAvenue res)
        {
            m_RoadCtrl.GetShowData(res.m_nLevel);
            ShowCurrentTypeItem();
        }

        /// <summary>
        /// Handles a rank page reply: stores the row count, rebuilds the ranking rows and closes
        /// the wait indicator opened in GetCurrRankData.
        /// </summary>
        public void ActivityOnGetStarAvenueRankRes()
        {
            nowDataCount = ClientData.ClientActivity.Singleton.CurrRowItemDataList.Count;
            RestRankPanel();
            UIMessageMgr.ShowMsgWait(false, "");
        }

        /// <summary>
        /// Full info reply: rebuilds road data, refreshes the description and current tab, and
        /// drops the cached scroll entries.
        /// </summary>
        private void Activity_GetStarAvenueInfoRes(UnityGMClient.ActivityStarAvenue res)
        {
            m_RoadCtrl.GetShowData(res.m_nLevel);
            OnShowWndAsync();
            ShowCurrentTypeItem();
            cachedTagScroll.Clear();
        }

        /// <summary>
        /// 接收其他玩家数据回调
        /// </summary>
        /// <param name="res"></param>
        public void OnGetPlayerInfoRes(ClientData.OtherPlayerInfo res)
        {
            // Stored first so CheckIsShowImageByRoleId flags the row of the role whose info just
            // arrived.
            currShowRoleId = res.RoleID;
            //星空暗路RankItem数据处理 
            rankItemDataList = ClientData.ClientActivity.Singleton.CurrRowItemDataList;

            for (int i = 0, length = rankItemDataList.Count; i < length; i++)
            {
                if (CheckIsShowImageByRoleId(rankItemDataList[i].rowInfo.m_nRoleID) == true)
                {
                    rankItemDataList[i].isSelected = true;
                }
                else
                {
                    rankItemDataList[i].isSelected = false;
                }
            }

            m_RaningCtrl.ShowCharacterImage(res);
        }

        /// <summary> 切换页签时调用，第一个页签index = 0</summary>
        /// <param name="index">当前页签序号</param>
        private void OnChooseTagStarLightHandle(int index)
        {
            // The outgoing tab's entry is made before m_CurrType changes, so it is keyed by the
            // old tab.
            SaveCurrentPanelScroll((int)m_CurrType, GetCurrentTagSubsetIndex());
            m_CurrType = (StarLightFilter_Main)index;
            ShowCurrentTypeItem();
        }

        /// <summary>
        /// 获取排行榜数据
        /// </summary>
        private void GetCurrRankData()
        {
            // Page size 10 matches the first request in InitWndOnAwake. The page comes from
            // CurrPage, which SVDragFinished moves.
            UnityGMClient.GameMsg_C2S_ActivityStarAvenueRank rankData = new UnityGMClient.GameMsg_C2S_ActivityStarAvenueRank();
            rankData.m_nCount = 10;
            rankData.m_nPage = (ushort)ClientData.ClientActivity.Singleton.CurrPage;
            ClientData.ClientActivity.Singleton.SendMsg_GetActivityStarAvenueRank(rankData);
            // Blocks with a wait indicator until ActivityOnGetStarAvenueRankRes closes it.
            UIMessageMgr.ShowMsgWait(true, "");
        }

        /// <summary>
        /// 重设排行榜数据
        /// </summary>
        public void RestRankPanel()
        {
            rankItemDataList = ClientData.ClientActivity.Singleton.CurrRowItemDataList;

            for (int i = 0, length = rankItemDataList.Count; i < length; i++)
            {
                if (CheckIsShowImageByRoleId(rankItemDataList[i].rowInfo.m_nRoleID) == true)
                {
                    rankItemDataList[i].isSelected = true;
                }
                else
                {
                    rankItemDataList[i].isSelected = false;
                }
            }

            // The ranking reset coroutine runs on the shared UICoroutine runner rather than on
            // this component.
            Modules.UI.UICoroutine.uiCoroutine.StartCoroutine(m_RaningCtrl.ResetPanel(true));
        }

        /// <summary>
        /// 排名跳转时，通过ID决定展示的角色图片
        /// </summary>
        /// <returns></returns>
        private bool CheckIsShowImageByRoleId(uint roleId)
        {
            return currShowRoleId == roleId;
        }

        /// <summary>
        /// 保存滚动到哪里了
        /// </summary>
        private void SaveCurrentPanelScroll(int tag, int subset)
        {
            if (!cachedTagScroll.ContainsKey(tag))
            {
                cachedTagScroll.Add(tag, new Dictionary<int, float>());
            }
        }

        /// <summary> 获取当前选中的页签序号</summary>
        /// <returns>当前选中的页签</returns>
        private int GetCurrentTagSubsetIndex()
        {
            return (int)m_CurrType;
        }

        /// <summary>
        /// Shows the main background and hides the ranking one. It fills the description from
        /// activity config entry 45u: detail and start time are joined and used as a localization
        /// key. If the entry is missing it logs an error and leaves the label unchanged.
        /// </summary>
        private void OnShowWndAsync()
        {
            m_TxBG.gameObject.SetActive(true);
            m_TxBGRank.gameObject.SetActive(false);

            Item_t_activity activity = null;
            Config_t_activity.Singleton.configDic.TryGetValue(45u, out activity);

            if (activity != null)
            {
                m_LabelDec.text = Localization.Get(string.Format("{0}{1}", activity.f_Detail, activity.f_StartTime));
                return;
            }

            Debug.LogError("Can don find activity id:45");
        }

        /// <summary>
        /// Hides the road and ranking controls and forgets the shown role, so no ranking row stays
        /// flagged on the next open.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            ClearData();
            currShowRoleId = 0;
        }

        private void SetCurrentTagIndex()
        {
            m_StarLightTagManager.SetSelectedIndex((int)m_CurrType);
        }

        public void ClickClose(GameObject go)
        {
            Close();
        }

        public void ClearData()
        {
            m_RoadCtrl.Hide();
            m_RaningCtrl.Hide();
        }

        public void ClickRecharge(GameObject go)
        {
            UI_StarLightVipWnd.Create();
        }

        public void ClickBuyLevel(GameObject go)
        {
            UI_BuyLevelWnd.Create();
        }

        /// <summary>
        /// The ranking background shows only on Raning, the main background on every other tab.
        /// Each branch shows its control and hides some of the others; Mix matches no branch and
        /// changes no control.
        /// </summary>
        public void ShowCurrentTypeItem()
        {
            m_TxBG.gameObject.SetActive(m_CurrType !=StarLightFilter_Main.Raning);
            m_TxBGRank.gameObject.SetActive(m_CurrType ==StarLightFilter_Main.Raning);

            if (m_CurrType ==StarLightFilter_Main.Road)
            {
                m_RoadCtrl.Show(m_SelfSex);
                m_TaskCtrl.Hide();
            }

            if (m_CurrType ==StarLightFilter_Main.Task)
            {
                m_TaskCtrl.Show();
                m_RoadCtrl.Hide();
                m_RaningCtrl.Hide();
            }

            if (m_CurrType ==StarLightFilter_Main.Raning)
            {
                // Requests info for the first ranked role; OnGetPlayerInfoRes then flags that row
                // and shows its image.
                ClientData.ClientPlayer.Singleton.GetOtherPlayerInfoAsync(ClientData.ClientActivity.Singleton.GetFirstRoleID());
                m_RaningCtrl.Show();
                m_TaskCtrl.Hide();
            }
        }

        #region 滑动事件 2019-12-05

        /// <summary>
        /// Set only by SVDragStart, so a drag-finished callback without a matching start is
        /// ignored.
        /// </summary>
        private bool isDrag;

        private void SVDragStart()
        {
            originVec3 = contentSV.transform.localPosition;
            isDrag = true;
        }

        //拖动滚动条结束时
        private void SVDragFinished()
        {
            if (isDrag == false)
            {
                return;
            }

            isDrag = false;
            newVec3 = contentSV.transform.localPosition;

            // Near the start of the bar (value ≤ 0.08), a drag whose content y dropped by more
            // than 0.02 (for example from 100 to 95) loads the previous page, clamped at 0. Any
            // other drag there does nothing.
            if (scrollBar.value <= 0.08f)
            {
                if (originVec3.y - newVec3.y > 0.02f)
                {
                    ClientData.ClientActivity.Singleton.CurrPage--;

                    if (ClientData.ClientActivity.Singleton.CurrPage <= 0)
                    {
                        ClientData.ClientActivity.Singleton.CurrPage = 0;
                    }

                    GetCurrRankData();
                }
                else
                {
                    return;
                }
            }
            else if (scrollBar.value >= 0.95f)
            {
                if (originVec3.y - newVec3.y < 0.02f)
                {
                    ClientData.ClientActivity.Singleton.CurrPage++;
                    GetCurrRankData();
                }
                else
                {
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Yields markers for the first two tags, each tied to a ClientActivity or ClientTask
        /// reward check, then every marker the task control supplies.
        /// </summary>
        public IEnumerable<LittleRedPoint> GetLittleRedPoint()
        {
            yield return new LittleRedPoint(eFuncOpenKey.None, m_StarLightTagManager.TagArray[0].m_Cell.transform,100,new Vector3(63,-3),ClientData.ClientActivity.Singleton.HasRewardsToReceive_StarLightRoad);
            yield return new LittleRedPoint(eFuncOpenKey.None, m_StarLightTagManager.TagArray[1].m_Cell.transform,100,new Vector3(63,-3),ClientData.ClientTask.Singleton.HasRewardsToReceive_StarLightTask);

            foreach (var _item in m_TaskCtrl.GetRedPoint())
            {
                yield return _item;
            }
        }

    }
}
