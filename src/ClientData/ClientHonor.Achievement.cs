using System.Collections.Generic;
using Common.Messenger;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's achievements: each one's state from the server, the points they earn, the
    /// points milestones and their rewards, and the requests that take those rewards.
    /// </summary>
    public partial class ClientHonor : CSingleton<ClientHonor>, IClentDataProcesser
    {
        private Dictionary<uint, AchievementInfo> m_Achievements = new Dictionary<uint, AchievementInfo>();

        /// <summary>
        /// The milestones (points) whose reward is taken.
        /// </summary>
        public List<uint> _scoreList = new List<uint>();

        /// <summary>
        /// The points of the achievements reached.
        /// </summary>
        public uint newTotalScore;

        private uint m_RewardingAchieveID;

        // The titles' part registers, removes and clears its own state.
        partial void RegisterTitleMessage();
        partial void RemoveTitleMessage();
        partial void ClearTitleData();

        public void RegisterMessage()
        {
            RegisterTitleMessage();
            CClientCore client = Common.AppInterface.ClientHandle;
            client.SetMsgHandler<GameMsg_S2C_SyncAchievementList>(GameMsgType.MSG_S2C_SyncAchievementList, GameMsg_S2C_SyncAchievementList.CreateMsg, OnSyncAchievementList);
            client.SetMsgHandler<GameMsg_S2C_GetAchievementRewardRes>(GameMsgType.MSG_S2C_GetAchievementRewardRes, GameMsg_S2C_GetAchievementRewardRes.CreateMsg, OnGetAchievementRewardRes);
            client.SetMsgHandler<GameMsg_S2C_GetFinishAchievementRewardRes>(GameMsgType.MSG_S2C_GetFinishAchievementRewardRes, GameMsg_S2C_GetFinishAchievementRewardRes.CreateMsg, OnGetFinishAchievementRewardRes);
        }

        public void RemoveMessage()
        {
            RemoveTitleMessage();
            CClientCore client = Common.AppInterface.ClientHandle;
            client.SetMsgHandler<GameMsg_S2C_SyncAchievementList>(GameMsgType.MSG_S2C_SyncAchievementList, null);
            client.SetMsgHandler<GameMsg_S2C_GetAchievementRewardRes>(GameMsgType.MSG_S2C_GetAchievementRewardRes, null);
            client.SetMsgHandler<GameMsg_S2C_GetFinishAchievementRewardRes>(GameMsgType.MSG_S2C_GetFinishAchievementRewardRes, null);
        }

        public void ClearData()
        {
            m_Achievements.Clear();
            _scoreList.Clear();
            newTotalScore = 0;
            ClearTitleData();
        }

        public void Update()
        {
        }

        #region 服务器消息
        private void OnSyncAchievementList(GameMsg_S2C_SyncAchievementList msg)
        {
            m_Achievements.Clear();
            foreach (AchievementInfo info in msg.m_listAchievement)
            {
                m_Achievements[info.m_nAchieveID] = info;
            }
            _scoreList = new List<uint>(msg.m_listRewardScore);
            NextGetAchievementRewardPoints();
            Messenger.Broadcast("UpdateAchievementTotalScore");
        }

        private void OnGetAchievementRewardRes(GameMsg_S2C_GetAchievementRewardRes msg)
        {
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                return;
            }
            _scoreList.AddRange(msg.m_nLastScore);
            Messenger<GameMsg_S2C_GetAchievementRewardRes>.Broadcast("GetAchievementRewardRes", msg);
        }

        private void OnGetFinishAchievementRewardRes(GameMsg_S2C_GetFinishAchievementRewardRes msg)
        {
            AchievementInfo info;
            if (msg._nMsgCode == 0 && m_Achievements.TryGetValue(m_RewardingAchieveID, out info))
            {
                info.m_nState = EAchievementState.EAchievementState_Reward;
            }
            // The event window that sent the claim shows the reward, or the refusal.
            Messenger<GameMsg_S2C_GetFinishAchievementRewardRes>.Broadcast("ShowAchievementSingleReward", msg);
        }
        #endregion

        #region 请求
        public void SubmitAchievementIDandEventGetSingleReward(uint achieveID, byte eventID)
        {
            m_RewardingAchieveID = achieveID;
            GameMsg_C2S_GetFinishAchievementReward msg = new GameMsg_C2S_GetFinishAchievementReward();
            msg.m_nAchieveID = achieveID;
            msg.m_nEvent = eventID;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgGetAchievementReward(uint points)
        {
            GameMsg_C2S_GetAchievementReward msg = new GameMsg_C2S_GetAchievementReward();
            msg.m_nPoints = points;
            Common.AppInterface.ClientHandle.SendMsg(msg);
        }

        public void SendMsgGetAchievementRewardALL()
        {
            Common.AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_GetAchievementRewardAll());
        }
        #endregion

        #region 查询
        private static bool IsReached(AchievementInfo info)
        {
            return info != null && info.m_nState != EAchievementState.EAchievementState_Processing;
        }

        private AchievementItemInfo MakeItemInfo(Item_t_achievement config)
        {
            AchievementInfo info;
            if (!m_Achievements.TryGetValue(config.f_AchieveID, out info))
            {
                info = new AchievementInfo { m_nAchieveID = config.f_AchieveID };
            }
            return new AchievementItemInfo { config = config, info = info };
        }

        /// <summary>
        /// Sums the points of the achievements reached; gives the smallest milestone whose reward
        /// is not taken yet (0 once all are).
        /// </summary>
        public uint NextGetAchievementRewardPoints()
        {
            uint total = 0;
            foreach (AchievementInfo info in m_Achievements.Values)
            {
                Item_t_achievement config = Config_t_achievement.Singleton.GetConfig(info.m_nAchieveID);
                if (config != null && IsReached(info))
                {
                    total += config.f_PointReward;
                }
            }
            newTotalScore = total;
            uint next = 0;
            foreach (Item_t_achievement_reward config in Config_t_achievement_reward.Singleton.configDic.Values)
            {
                if (!_scoreList.Contains(config.f_Points) && (next == 0 || config.f_Points < next))
                {
                    next = config.f_Points;
                }
            }
            return next;
        }

        /// <summary>
        /// Whether a milestone within the points is not yet taken.
        /// </summary>
        public bool CanGetAchievementReward
        {
            get
            {
                foreach (Item_t_achievement_reward config in Config_t_achievement_reward.Singleton.configDic.Values)
                {
                    if (config.f_Points <= newTotalScore && !_scoreList.Contains(config.f_Points))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Whether an achievement reached waits for its reward to be taken, or a milestone does.
        /// </summary>
        public bool CanReceiveAchievementRewards()
        {
            foreach (AchievementInfo info in m_Achievements.Values)
            {
                if (info.m_nState == EAchievementState.EAchievementState_Completed)
                {
                    return true;
                }
            }
            return CanGetAchievementReward;
        }

        /// <summary>
        /// Whether an achievement of the kind waits for its reward to be taken.
        /// </summary>
        public bool RedPointStateCheck_AchievementType(eAhievementType achieveType)
        {
            foreach (Item_t_achievement config in Config_t_achievement.Singleton.GetAchievementListByType((uint)achieveType))
            {
                AchievementInfo info;
                if (m_Achievements.TryGetValue(config.f_AchieveID, out info) && info.m_nState == EAchievementState.EAchievementState_Completed)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The personal page shows the points of the achievements reached; they are summed again
        /// as it opens.
        /// </summary>
        public void InitAchievementItemList()
        {
            NextGetAchievementRewardPoints();
        }

        /// <summary>
        /// Another player's page: one entry a kind, and the points of the achievements they
        /// reached.
        /// </summary>
        public void SetOtherRoleAchDataList(List<AchievementInfo> achievements, ref List<PernalShowAchievementItem> items, ref uint totalPoint)
        {
            items = PerAchievementItemList;
            totalPoint = 0;
            foreach (AchievementInfo info in achievements)
            {
                Item_t_achievement config = Config_t_achievement.Singleton.GetConfig(info.m_nAchieveID);
                if (config != null && IsReached(info))
                {
                    totalPoint += config.f_PointReward;
                }
            }
        }

        /// <summary>
        /// Whether every milestone's reward is taken.
        /// </summary>
        public bool IsAllAchievemnetDone
        {
            get
            {
                foreach (Item_t_achievement_reward config in Config_t_achievement_reward.Singleton.configDic.Values)
                {
                    if (!_scoreList.Contains(config.f_Points))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The achievement each event of the type shows, by event.
        /// </summary>
        public List<AchievementItemInfo> GetAchievementItemInfoListByType(uint achieveType)
        {
            List<uint> events = new List<uint>();
            foreach (Item_t_achievement config in Config_t_achievement.Singleton.GetAchievementListByType(achieveType))
            {
                if (!events.Contains(config.f_AchieveEvent))
                {
                    events.Add(config.f_AchieveEvent);
                }
            }
            events.Sort();
            List<AchievementItemInfo> list = new List<AchievementItemInfo>();
            foreach (uint eventID in events)
            {
                list.Add(GetNeedShowAchItemInfoByType(eventID));
            }
            return list;
        }

        public uint SumAchievementPointByType(uint achieveType)
        {
            uint sum = 0;
            foreach (Item_t_achievement config in Config_t_achievement.Singleton.GetAchievementListByType(achieveType))
            {
                AchievementInfo info;
                if (m_Achievements.TryGetValue(config.f_AchieveID, out info) && IsReached(info))
                {
                    sum += config.f_PointReward;
                }
            }
            return sum;
        }

        public uint CalAchievementPointByType(uint achieveType)
        {
            return SumAchievementPointByType(achieveType);
        }

        /// <summary>
        /// The achievements of a type, by event and their order in it.
        /// </summary>
        public List<AchievementItemInfo> GetAchievementItemInfoListByf_EventType(uint achieveType)
        {
            List<Item_t_achievement> configs = Config_t_achievement.Singleton.GetAchievementListByType(achieveType);
            configs.Sort((a, b) => a.f_AchieveEvent != b.f_AchieveEvent ? a.f_AchieveEvent.CompareTo(b.f_AchieveEvent) : a.f_EventOrder.CompareTo(b.f_EventOrder));
            List<AchievementItemInfo> list = new List<AchievementItemInfo>();
            foreach (Item_t_achievement config in configs)
            {
                list.Add(MakeItemInfo(config));
            }
            return list;
        }

        /// <summary>
        /// The achievement an event shows: the first in its order whose reward is not taken, or
        /// its last when all are.
        /// </summary>
        public AchievementItemInfo GetNeedShowAchItemInfoByType(uint eventID)
        {
            List<Item_t_achievement> configs = Config_t_achievement.Singleton.GetAchievementListByEventType(eventID);
            if (configs.Count == 0)
            {
                return null;
            }
            configs.Sort((a, b) => a.f_EventOrder.CompareTo(b.f_EventOrder));
            foreach (Item_t_achievement config in configs)
            {
                AchievementInfo info;
                if (!m_Achievements.TryGetValue(config.f_AchieveID, out info) || info.m_nState != EAchievementState.EAchievementState_Reward)
                {
                    return MakeItemInfo(config);
                }
            }
            return MakeItemInfo(configs[configs.Count - 1]);
        }

        /// <summary>
        /// One entry a type, named by its explanation, for the personal page.
        /// </summary>
        public List<PernalShowAchievementItem> PerAchievementItemList
        {
            get
            {
                List<PernalShowAchievementItem> list = new List<PernalShowAchievementItem>();
                foreach (Item_t_achievement config in Config_t_achievement.Singleton.configDic.Values)
                {
                    if (!list.Exists(item => item.typeIndex == config.f_AchieveType))
                    {
                        list.Add(new PernalShowAchievementItem { name = config.f_TypeExplain, typeIndex = config.f_AchieveType });
                    }
                }
                list.Sort((a, b) => a.typeIndex.CompareTo(b.typeIndex));
                return list;
            }
        }

        private static List<ClientItemData> ToItems(List<GameHelper.RewardItem> rewards)
        {
            List<ClientItemData> items = new List<ClientItemData>();
            foreach (GameHelper.RewardItem reward in rewards)
            {
                items.Add(ClientItemData.CreateItem(reward.ItemID, (uint)reward.ItemCount, (int)reward.HoldTime));
            }
            return items;
        }

        public List<ClientItemData> GetRewardPreviewDataByAchieveID(uint achieveID)
        {
            Item_t_achievement config = Config_t_achievement.Singleton.GetConfig(achieveID);
            return config != null ? ToItems(GameHelper.ParseRewards(config.f_itemreward)) : new List<ClientItemData>();
        }

        /// <summary>
        /// A milestone's rewards for the player's sex.
        /// </summary>
        public List<ClientItemData> GetRewardDatasByPoint(uint points)
        {
            Item_t_achievement_reward config;
            if (!Config_t_achievement_reward.Singleton.configDic.TryGetValue(points, out config))
            {
                return new List<ClientItemData>();
            }
            bool male = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Male;
            return ToItems(GameHelper.ParseRewards(male ? config.f_MaleReward : config.f_FemaleReward));
        }
        #endregion
    }
}
