// A stand-in for the game's server (see GameServer.cs): tasks, achievements, check-in,
// activities, VIP and recharge, parties.
using System.Collections.Generic;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        // The items the rewards name, as the shipped tables have them: gold (t_consume's gold is
        // item 4; it goes to the role's money) and activeness (t_consume's activeness, item 5).
        private const uint GoldItem = 4;
        private const uint ActivenessItem = 5;

        /// <summary>A quest the server hands out: its t_quest row, kind, target and rewards
        /// ("item,count,time|...", as t_quest's f_MaleReward); those done at login start done.</summary>
        private class QuestRule
        {
            public uint ID;
            public eQuestType Type;
            public uint Target;
            public bool DoneAtLogin;
            public string Reward;
        }

        private static readonly QuestRule[] s_Quests =
        {
            new QuestRule { ID = 101, Type = eQuestType.ActiveQuest, Target = 1, DoneAtLogin = true, Reward = "4,100,0|5,20,0" },
            new QuestRule { ID = 102, Type = eQuestType.ActiveQuest, Target = 1, Reward = "4,100,0|5,20,0" },
            new QuestRule { ID = 103, Type = eQuestType.MainQuest, Target = 1, Reward = "4,200,0" },
            new QuestRule { ID = 104, Type = eQuestType.RandQuest, Target = 3, Reward = "4,50,0" },
            new QuestRule { ID = 1, Type = eQuestType.SevenDaysQuest, Target = 1, DoneAtLogin = true, Reward = "4,100,0" },
            new QuestRule { ID = 2, Type = eQuestType.SevenDaysQuest, Target = 1, Reward = "4,100,0" },
            new QuestRule { ID = 3, Type = eQuestType.SevenDaysQuest, Target = 1, Reward = "4,100,0" },
            new QuestRule { ID = 4, Type = eQuestType.SevenDaysQuest, Target = 1, Reward = "4,100,0" },
            new QuestRule { ID = 5, Type = eQuestType.SevenDaysQuest, Target = 1, Reward = "4,100,0" },
            new QuestRule { ID = 6, Type = eQuestType.SevenDaysQuest, Target = 1, Reward = "4,100,0" },
            new QuestRule { ID = 7, Type = eQuestType.SevenDaysQuest, Target = 1, Reward = "4,100,0" },
        };

        // The activeness boxes (t_active's rows): the activeness each needs and its reward.
        private static readonly Dictionary<uint, string> s_ActiveBoxes = new Dictionary<uint, string>
        {
            { 20, "4,300,0" },
            { 60, "4,600,0" },
        };

        // The week's check-in rewards, day 1 to 7 (t_check's rows).
        private static readonly string[] s_CheckInRewards = { "4,100,0", "4,200,0", "4,300,0", "4,400,0", "4,500,0", "4,600,0", "4,1000,0" };

        public partial class Role
        {
            public Dictionary<uint, QuestInfo> Quests;
            public readonly HashSet<uint> ActiveBoxesTaken = new HashSet<uint>();
            public uint CheckInCount;
            public System.DateTime LastCheckIn;
        }

        partial void RegisterTasks()
        {
            // The role's VIP state: no level, as nothing is paid.
            OnRoleData((session, role) => Send(session, new GameMSG_S2C_UpdateVIPInfo()));
            OnRoleData(PushQuests);
            OnRoleData((session, role) => Send(session, new GameMsg_S2C_SyncCheckInInfo { m_nTotalCheckInCount = role.CheckInCount, m_bIsCheckIn = CheckedInToday(role) }));
            On<GameMsg_C2S_GetActivitySevenFight>(GameMsgType.MSG_C2S_GetActivitySevenFight, GameMsg_C2S_GetActivitySevenFight.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_GetActivitySevenFightRes res = new GameMsg_S2C_GetActivitySevenFightRes();
                for (uint day = 1; day <= 7; day++)
                {
                    res.m_listState.Add(session.Role.Quests[day].m_nState);
                }
                Send(session, res);
            });
            On<GameMsg_C2S_ActivitySevenFightReward>(GameMsgType.MSG_C2S_ActivitySevenFightReward, GameMsg_C2S_ActivitySevenFightReward.CreateMsg, TakeSevenDaysReward);
            On<GameMsg_C2S_GetMonthQuestInfo>(GameMsgType.MSG_C2S_GetMonthQuestInfo, GameMsg_C2S_GetMonthQuestInfo.CreateMsg,
                // No monthly activity runs.
                (session, request) => Send(session, new GameMsg_S2C_GetMonthQuestInfoRes()));
            On<GameMsg_C2S_SubmitQuest>(GameMsgType.MSG_C2S_SubmitQuest, GameMsg_C2S_SubmitQuest.CreateMsg, SubmitQuest);
            On<GameMsg_C2S_GetQuestReward>(GameMsgType.MSG_C2S_GetQuestReward, GameMsg_C2S_GetQuestReward.CreateMsg, TakeActiveBox);
        }

        /// <summary>The role's quests, made on its first login: each accepted, or done where
        /// the login itself does it.</summary>
        private void PushQuests(Session session, Role role)
        {
            if (role.Quests == null)
            {
                role.Quests = new Dictionary<uint, QuestInfo>();
                foreach (QuestRule rule in s_Quests)
                {
                    role.Quests[rule.ID] = new QuestInfo
                    {
                        m_nQuestID = rule.ID,
                        m_nType = (byte)rule.Type,
                        m_nState = (byte)(rule.DoneAtLogin ? eQuestState.eQuestState_Completed : eQuestState.eQuestState_Accepted),
                        m_nProgress = rule.DoneAtLogin ? rule.Target : 0,
                    };
                }
            }
            GameMsg_S2C_GetQuestListRes list = new GameMsg_S2C_GetQuestListRes();
            list.m_listQuest.AddRange(role.Quests.Values);
            Send(session, list);
        }

        /// <summary>A done quest's reward is given once; a quest not done (or already rewarded,
        /// or not held) is refused with code 1.</summary>
        private void SubmitQuest(Session session, GameMsg_C2S_SubmitQuest request)
        {
            GameMsg_S2C_SubmitQuestRes res = new GameMsg_S2C_SubmitQuestRes();
            res.m_nQuestID = request.m_nQuestID;
            QuestInfo quest;
            if (session.Role.Quests == null || !session.Role.Quests.TryGetValue(request.m_nQuestID, out quest)
                || quest.m_nState != (byte)eQuestState.eQuestState_Completed)
            {
                res.m_nMsgCode = 1;
                Send(session, res);
                return;
            }
            quest.m_nState = (byte)eQuestState.eQuestState_HasReward;
            Give(session, System.Array.Find(s_Quests, q => q.ID == quest.m_nQuestID).Reward);
            Send(session, res);
        }

        /// <summary>The seven days' reward of a day whose quest (quest ID = day) is done, once;
        /// else refused with code 1.</summary>
        private void TakeSevenDaysReward(Session session, GameMsg_C2S_ActivitySevenFightReward request)
        {
            GameMsg_S2C_ActivitySevenFightRewardRes res = new GameMsg_S2C_ActivitySevenFightRewardRes();
            QuestInfo quest;
            if (!session.Role.Quests.TryGetValue(request.m_nDay, out quest) || quest.m_nType != (byte)eQuestType.SevenDaysQuest
                || quest.m_nState != (byte)eQuestState.eQuestState_Completed)
            {
                res.m_nMsgCode = 1;
                Send(session, res);
                return;
            }
            quest.m_nState = (byte)eQuestState.eQuestState_HasReward;
            string reward = System.Array.Find(s_Quests, q => q.ID == quest.m_nQuestID).Reward;
            foreach (string entry in reward.Split('|'))
            {
                res.m_listItems.Add(new RewardItemElem(entry));
            }
            Give(session, reward);
            Send(session, res);
        }

        /// <summary>An activeness box is taken once, when the role's activeness reaches it;
        /// else refused with code 1.</summary>
        private void TakeActiveBox(Session session, GameMsg_C2S_GetQuestReward request)
        {
            Role role = session.Role;
            GameMsg_S2C_GetQuestRewardRes res = new GameMsg_S2C_GetQuestRewardRes();
            res.m_nActivenessScore = request.m_nActivenessScore;
            string reward;
            Item activeness = role.Items.Find(i => i.m_nType == ActivenessItem);
            if (!s_ActiveBoxes.TryGetValue(request.m_nActivenessScore, out reward) || role.ActiveBoxesTaken.Contains(request.m_nActivenessScore)
                || activeness == null || activeness.m_nCount < request.m_nActivenessScore)
            {
                res.m_nMsgCode = 1;
                Send(session, res);
                return;
            }
            role.ActiveBoxesTaken.Add(request.m_nActivenessScore);
            Give(session, reward);
            Send(session, res);
        }

        private static bool CheckedInToday(Role role)
        {
            return role.LastCheckIn == System.DateTime.UtcNow.Date;
        }

        /// <summary>Signs today, once a day and seven days a week, with the day's reward; a
        /// second time the same day is refused with code 1.</summary>
        private void CheckIn(Session session, GameMsg_C2S_CheckIn request)
        {
            Role role = session.Role;
            GameMsg_S2C_CheckIn res = new GameMsg_S2C_CheckIn();
            if (CheckedInToday(role) || role.CheckInCount >= s_CheckInRewards.Length)
            {
                res.m_nMsgCode = 1;
                Send(session, res);
                return;
            }
            string reward = s_CheckInRewards[role.CheckInCount];
            role.CheckInCount++;
            role.LastCheckIn = System.DateTime.UtcNow.Date;
            res.m_ItemReward = new RewardItemElem(reward);
            Give(session, reward);
            Send(session, res);
        }

        /// <summary>Gives a reward ("item,count,time|..."): gold to the role's money, the rest
        /// to its items; the changes are pushed.</summary>
        private void Give(Session session, string reward)
        {
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            bool money = false;
            foreach (string entry in reward.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(',');
                uint item = uint.Parse(parts[0]);
                uint count = uint.Parse(parts[1]);
                if (item == GoldItem)
                {
                    session.Role.Gold += count;
                    money = true;
                }
                else
                {
                    AddItem(session.Role, item, count, update);
                }
            }
            if (money)
            {
                PushMoney(session);
            }
            if (update.m_setUpdate.Count > 0)
            {
                Send(session, update);
            }
        }
    }
}
