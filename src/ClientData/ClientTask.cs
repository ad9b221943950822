using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's quests as the server lists and updates them, sorted by kind; the quest
    /// requests; and the red points that a reward waiting to be taken lights.
    /// </summary>
    public class ClientTask : CSingleton<ClientTask>, IClentDataProcesser
    {
        /// <summary>
        /// The task window's selected tab and main-quest level.
        /// </summary>
        public static int CurrSelectQuestIndex;
        public static uint CurrSelectKeyLevel;

        /// <summary>
        /// Fires when a quest changes, with whether a reward now waits.
        /// </summary>
        public event Action<bool> TaskChangeEvent;

        private Dictionary<uint, ClientQuestData> m_Quests = new Dictionary<uint, ClientQuestData>();

        public List<ClientQuestData> FishQuestList = new List<ClientQuestData>();
        public List<ClientQuestData> StarLightDayQuestList = new List<ClientQuestData>();
        public List<ClientQuestData> SevenDaysActivityQuestList = new List<ClientQuestData>();

        private uint m_MonthlyActivityID;

        public void RegisterMessage()
        {
            UnityGMClient.Network.QuestMsgProgresser processer = Common.AppInterface.ClientHandle.QuestProcesser;
            processer.pushMsgQuestList = OnQuestList;
            processer.pushMsgUpdateQuestRes = OnUpdateQuest;
            processer.submitQuest = OnSubmitQuestRes;
            processer.getQuestRewardRes = msg => Messenger<GameMsg_S2C_GetQuestRewardRes>.Broadcast("GetActiveBoxRewardRes", msg);
            processer.deleteRandQuest = msg => Messenger<GameMsg_S2C_DeleteRandQuestRes>.Broadcast("DeleteRandomTaskRes", msg);
            processer.randQuest = msg => Messenger<GameMsg_S2C_RandQuestRes>.Broadcast("RandQuestRes", msg);
            processer.randCoupleQuestRes = msg => Messenger<GameMsg_S2C_RandCoupleQuestRes>.Broadcast("RandomCoupleQuestRes", msg);
            processer.refreshCoupleQuest = msg => Messenger<GameMsg_S2C_RefreshCoupleQuestRes>.Broadcast("RefreshCoupleQuestRes", msg);
            processer.getMonthQuestInfoRes = msg => { m_MonthlyActivityID = msg.m_nActivityID; Messenger.Broadcast("RefreshTaskInfo"); };
        }

        public void RemoveMessage()
        {
            UnityGMClient.Network.QuestMsgProgresser processer = Common.AppInterface.ClientHandle.QuestProcesser;
            processer.pushMsgQuestList = null;
            processer.pushMsgUpdateQuestRes = null;
            processer.submitQuest = null;
            processer.getQuestRewardRes = null;
            processer.deleteRandQuest = null;
            processer.randQuest = null;
            processer.randCoupleQuestRes = null;
            processer.refreshCoupleQuest = null;
            processer.getMonthQuestInfoRes = null;
        }

        public void ClearData()
        {
            m_Quests.Clear();
            FishQuestList.Clear();
            StarLightDayQuestList.Clear();
            SevenDaysActivityQuestList.Clear();
            m_MonthlyActivityID = 0;
        }

        public void Update()
        {
        }

        #region 服务器消息
        private void OnQuestList(GameMsg_S2C_GetQuestListRes msg)
        {
            ClearData();
            foreach (QuestInfo info in msg.m_listQuest)
            {
                SetQuest(info);
            }
            NotifyChange();
        }

        private void OnUpdateQuest(GameMsg_S2C_UpdateQuestRes msg)
        {
            SetQuest(msg.m_Quest);
            NotifyChange();
            Messenger.Broadcast("RefreshTaskInfo");
        }

        private void OnSubmitQuestRes(GameMsg_S2C_SubmitQuestRes msg)
        {
            ClientQuestData quest;
            if (msg.m_nMsgCode == 0 && m_Quests.TryGetValue(msg.m_nQuestID, out quest))
            {
                quest.EState = eQuestState.eQuestState_HasReward;
                NotifyChange();
            }
            Messenger<GameMsg_S2C_SubmitQuestRes>.Broadcast("SubmitQuestRes", msg);
        }

        private void SetQuest(QuestInfo info)
        {
            ClientQuestData quest;
            if (!m_Quests.TryGetValue(info.m_nQuestID, out quest))
            {
                quest = new ClientQuestData();
                quest.QuestID = info.m_nQuestID;
                quest.EQuestType = (eQuestType)info.m_nType;
                m_Quests.Add(quest.QuestID, quest);
                List<ClientQuestData> list = GetKindList(quest.EQuestType);
                if (list != null)
                {
                    list.Add(quest);
                }
            }
            quest.EState = (eQuestState)info.m_nState;
            quest.Progress = info.m_nProgress;
        }

        private List<ClientQuestData> GetKindList(eQuestType type)
        {
            switch (type)
            {
                case eQuestType.FishQuest: return FishQuestList;
                case eQuestType.StarLightDayQuest: return StarLightDayQuestList;
                case eQuestType.SevenDaysQuest: return SevenDaysActivityQuestList;
            }
            return null;
        }

        private void NotifyChange()
        {
            if (TaskChangeEvent != null)
            {
                TaskChangeEvent(HasRewardsToReceive());
            }
        }
        #endregion

        #region 请求
        public void SendMsgSubmitQuest(uint questID)
        {
            GameMsg_C2S_SubmitQuest msg = new GameMsg_C2S_SubmitQuest();
            msg.m_nQuestID = questID;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Tells the server of an action that a quest counts, such as a share.
        /// </summary>
        public void SendMsgGetQuestAction(EQuestAction action, uint param)
        {
            GameMsg_C2S_QuestAction msg = new GameMsg_C2S_QuestAction();
            msg.m_nAction = (uint)action;
            msg.m_nParam = param;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Takes the activeness box of this score.
        /// </summary>
        public void SendMsgGetQuestReward(uint activenessScore)
        {
            GameMsg_C2S_GetQuestReward msg = new GameMsg_C2S_GetQuestReward();
            msg.m_nActivenessScore = activenessScore;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgDeleteRandQuest(uint questID)
        {
            GameMsg_C2S_DeleteRandQuest msg = new GameMsg_C2S_DeleteRandQuest();
            msg.m_nQuestID = questID;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgRandQuest()
        {
            Common.AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_RandQuest());
        }

        public void SendMsgRandomCoupleQuest()
        {
            Common.AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_RandCoupleQuest());
        }

        public void SendMsgRefreshCoupleQuest(GameMsg_C2S_RefreshCoupleQuest msg)
        {
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgGetMonthlyQuestInfo()
        {
            Common.AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_GetMonthQuestInfo());
        }
        #endregion

        #region 查询
        public ClientQuestData GetQuestInfoById(uint questID)
        {
            ClientQuestData quest;
            m_Quests.TryGetValue(questID, out quest);
            return quest;
        }

        /// <summary>
        /// The quests of this kind the player holds, in the order the server listed them.
        /// </summary>
        public List<ClientQuestData> GetQuestListByType(eQuestType type)
        {
            List<ClientQuestData> list = new List<ClientQuestData>();
            foreach (ClientQuestData quest in m_Quests.Values)
            {
                if (quest.EQuestType == type)
                {
                    list.Add(quest);
                }
            }
            return list;
        }

        /// <summary>
        /// A main quest's data, or null when the player has not got it.
        /// </summary>
        public ClientQuestData GetLevelQuestDataById(uint questID)
        {
            ClientQuestData quest = GetQuestInfoById(questID);
            return quest != null && quest.EQuestType == eQuestType.MainQuest ? quest : null;
        }

        /// <summary>
        /// The quest's rewards for the player's sex.
        /// </summary>
        public List<ClientItemData> GetQuestRewardById(uint questID)
        {
            List<ClientItemData> items = new List<ClientItemData>();
            Item_t_quest config = Config_t_quest.Singleton.GetConfig(questID);
            if (config != null)
            {
                bool male = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Male;
                foreach (RewardItemElem reward in male ? config.MaleReward : config.FemaleReward)
                {
                    items.Add(ClientItemData.CreateItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune));
                }
            }
            return items;
        }

        /// <summary>
        /// Whether the quest is done and its reward not yet taken.
        /// </summary>
        public bool HadKeyResPoint(uint questID)
        {
            ClientQuestData quest = GetQuestInfoById(questID);
            return quest != null && quest.EState == eQuestState.eQuestState_Completed;
        }

        private bool HasRewardsToReceive(eQuestType type)
        {
            foreach (ClientQuestData quest in m_Quests.Values)
            {
                if (quest.EQuestType == type && quest.EState == eQuestState.eQuestState_Completed)
                {
                    return true;
                }
            }
            return false;
        }

        private bool HasRewardsToReceive()
        {
            foreach (ClientQuestData quest in m_Quests.Values)
            {
                if (quest.EState == eQuestState.eQuestState_Completed)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasRewardsToReceive_MainTask()
        {
            return HasRewardsToReceive(eQuestType.MainQuest);
        }

        public bool HasRewardsToReceive_ActiveTask()
        {
            return HasRewardsToReceive(eQuestType.ActiveQuest);
        }

        public bool HasRewardsToReceive_FamilyTask()
        {
            return HasRewardsToReceive(eQuestType.FamilyQuest);
        }

        public bool HasRewardsToReceive_CoupleTask()
        {
            return HasRewardsToReceive(eQuestType.CoupleQuest);
        }

        public bool HasRewardsToReceive_StarLightTask()
        {
            return HasRewardsToReceive(eQuestType.StarLightDayQuest);
        }

        /// <summary>
        /// The random quests' tab (Gain): a reward waits.
        /// </summary>
        public bool IsGainTaskRedPointShow()
        {
            return HasRewardsToReceive(eQuestType.RandQuest);
        }

        /// <summary>
        /// Every random quest held is rewarded (or none is held), so the task window opens on
        /// the active quests instead.
        /// </summary>
        public bool IsGainTaskAllDone()
        {
            foreach (ClientQuestData quest in m_Quests.Values)
            {
                if (quest.EQuestType == eQuestType.RandQuest && quest.EState != eQuestState.eQuestState_HasReward)
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsMasterTaskRedPointShow()
        {
            return HasRewardsToReceive(eQuestType.MasterQuest);
        }

        public bool IsMonthlyTaskRedPointShow()
        {
            return HasRewardsToReceive(eQuestType.MonthlyQuest);
        }

        /// <summary>
        /// The monthly quests' activity, once the server has named one.
        /// </summary>
        public uint? GetMonthlyTaskActivityID()
        {
            return m_MonthlyActivityID != 0 ? m_MonthlyActivityID : null;
        }

        /// <summary>
        /// The rows of the monthly activity now running.
        /// </summary>
        public List<Item_t_quest_monthly_config> GetCurrentMonthlyTaskSettingConfigInfo()
        {
            List<Item_t_quest_monthly_config> list = new List<Item_t_quest_monthly_config>();
            foreach (Item_t_quest_monthly_config config in Config_t_quest_monthly_config.Singleton.Array)
            {
                if (config.f_ActivityNum == m_MonthlyActivityID)
                {
                    list.Add(config);
                }
            }
            return list;
        }
        #endregion
    }
}
