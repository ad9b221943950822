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

        // The week's check-in rewards, day 1 to 7 (t_check's rows): angel coins, the wishing well's.
        private static readonly string[] s_CheckInRewards = { "13,1,0", "13,1,0", "13,1,0", "13,1,0", "13,1,0", "13,1,0", "13,3,0" };

        // The wishing well's pools (t_wish_pool's rows): pool 1 is the angels' well, pool 2 the
        // sprites'; a wish takes the well's coin (t_consume's angel and sprite coins, items 13
        // and 14) and gives the pool's gift (item 601) for each coin.
        private static readonly Dictionary<uint, eWishingWellType> s_WishPools = new Dictionary<uint, eWishingWellType>
        {
            { 1, eWishingWellType.Angel },
            { 2, eWishingWellType.Sprite },
        };
        private const uint AngelCoinItem = 13;
        private const uint SpriteCoinItem = 14;
        private const uint WishGiftItem = 601;

        // The parties open (made up: one birthday party, which no player hosts).
        private readonly List<PartyBriefInfo> m_Parties = new List<PartyBriefInfo>
        {
            new PartyBriefInfo { m_nType = ERoomType.ERoomType_Birthday, m_nPartyID = 1 },
        };

        // The blind boxes on sale (t_blindbox_series and t_blindbox's rows): series 1 at 100 gold
        // a box, its shop's slots holding styles 1 and 2; each style's box holds its item (t_blindbox's
        // f_ContainItemID, items 602 and 603).
        private const uint BlindBoxSeries = 1;
        private const uint BlindBoxPrice = 100;
        private static readonly ushort[] s_BlindBoxStyles = { 1, 2 };

        // The growth line's functions (t_growth_line's rows): the level that unlocks each and its
        // reward.
        private static readonly Dictionary<uint, KeyValuePair<ushort, string>> s_GrowthLine = new Dictionary<uint, KeyValuePair<ushort, string>>
        {
            { 1, new KeyValuePair<ushort, string>(1, "13,1,0") },
            { 2, new KeyValuePair<ushort, string>(5, "13,2,0") },
        };

        // The achievements (t_achievement's rows): the points each earns and its reward; the
        // first, reaching the world, is reached at login. The points milestones
        // (t_achievement_reward's rows) and their rewards.
        private static readonly Dictionary<uint, KeyValuePair<uint, string>> s_Achievements = new Dictionary<uint, KeyValuePair<uint, string>>
        {
            { 1, new KeyValuePair<uint, string>(10, "4,100,0") },
            { 2, new KeyValuePair<uint, string>(10, "4,100,0") },
            { 3, new KeyValuePair<uint, string>(10, "4,100,0") },
            { 4, new KeyValuePair<uint, string>(10, "4,100,0") },
            { 5, new KeyValuePair<uint, string>(10, "4,100,0") },
        };
        private static readonly Dictionary<uint, string> s_AchievementMilestones = new Dictionary<uint, string>
        {
            { 10, "4,200,0" },
            { 50, "4,500,0" },
        };

        public partial class Role
        {
            public Dictionary<uint, AchievementInfo> Achievements;
            public readonly List<uint> MilestonesTaken = new List<uint>();
            public readonly List<uint> HandbooksTaken = new List<uint>();
            public readonly List<uint> GrowthLineTaken = new List<uint>();
            public readonly List<BlindBoxInfo> BlindBoxes = new List<BlindBoxInfo>();
            // Each well's free wish, one a day: the time it comes again.
            public readonly Dictionary<eWishingWellType, uint> NextFreeWish = new Dictionary<eWishingWellType, uint>();
            public readonly Dictionary<uint, uint> PoolWishes = new Dictionary<uint, uint>();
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
            OnRoleData(PushAchievements);
            // The handbooks whose reward the role took; a handbook's reward is given once, else 1.
            OnRoleData((session, role) =>
            {
                GameMsg_S2C_Item_SyncFinishHandbook sync = new GameMsg_S2C_Item_SyncFinishHandbook();
                sync.m_HandbookIdList.AddRange(role.HandbooksTaken);
                Send(session, sync);
            });
            On<GameMsg_C2S_Item_GetFinishHandbookReward>(GameMsgType.MSG_C2S_Item_GetFinishHandbookReward, GameMsg_C2S_Item_GetFinishHandbookReward.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_Item_GetFinishHandbookRewardRes res = new GameMsg_S2C_Item_GetFinishHandbookRewardRes();
                if (session.Role.HandbooksTaken.Contains(request.m_nHandbookID))
                {
                    res.m_nMsgCode = 1;
                }
                else
                {
                    session.Role.HandbooksTaken.Add(request.m_nHandbookID);
                }
                Send(session, res);
            });
            // No special gift is on sale (t_activity_recharge_shopping1 has no rows).
            On<GameMsg_C2S_GetSpecialGiftInfo>(GameMsgType.MSG_C2S_GetSpecialGiftInfo, GameMsg_C2S_GetSpecialGiftInfo.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_GetSpecialGiftInfoRes()));
            // The eggs' welfare: the server counts no egg used, so no tier is reached and a
            // tier's reward is refused (code 1).
            On<GameMsg_C2S_GetActivityEgg>(GameMsgType.MSG_C2S_GetActivityEgg, GameMsg_C2S_GetActivityEgg.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_GetActivityEggRes()));
            On<GameMsg_C2S_ReceiveEggWelfare>(GameMsgType.MSG_C2S_ReceiveEggWelfare, GameMsg_C2S_ReceiveEggWelfare.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_ReceiveEggWelfareRes { m_nMsgCode = 1, m_nIndex = request.m_nIndex }));
            On<GameMsg_C2S_GetFinishAchievementReward>(GameMsgType.MSG_C2S_GetFinishAchievementReward, GameMsg_C2S_GetFinishAchievementReward.CreateMsg, TakeAchievementReward);
            On<GameMsg_C2S_GetAchievementReward>(GameMsgType.MSG_C2S_GetAchievementReward, GameMsg_C2S_GetAchievementReward.CreateMsg, (session, request) =>
                TakeMilestones(session, points => points == request.m_nPoints));
            On<GameMsg_C2S_GetAchievementRewardAll>(GameMsgType.MSG_C2S_GetAchievementRewardAll, GameMsg_C2S_GetAchievementRewardAll.CreateMsg, (session, request) =>
                TakeMilestones(session, points => true));
            OnRoleData((session, role) => Send(session, new GameMsg_S2C_SyncCheckInInfo { m_nTotalCheckInCount = role.CheckInCount, m_bIsCheckIn = CheckedInToday(role) }));
            On<GameMsg_C2S_CheckIn>(GameMsgType.MSG_C2S_CheckIn, GameMsg_C2S_CheckIn.CreateMsg, CheckIn);
            // A charge of the shop's (t_Recharge's rows) is let through to the store's payment,
            // which answers unpaid, so no charge is ever granted here.
            On<GameMsg_C2S_CheckCharge>(GameMsgType.MSG_C2S_CheckCharge, GameMsg_C2S_CheckCharge.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_CheckChargeRes { m_nChargeID = request.m_nChargeID, m_nAccountID = session.Role.RoleID }));
            On<GameMsg_C2S_Party_List>(GameMsgType.MSG_C2S_Party_List, GameMsg_C2S_Party_List.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_Party_ListRes res = new GameMsg_S2C_Party_ListRes();
                res.m_nCurPage = request.m_nPage;
                res.m_nTotalCount = (uint)m_Parties.Count;
                res.m_listParty.AddRange(m_Parties);
                Send(session, res);
            });
            // A party that is open is joined; else refused (code 1).
            On<GameMsg_C2S_Party_Join>(GameMsgType.MSG_C2S_Party_Join, GameMsg_C2S_Party_Join.CreateMsg, (session, request) =>
                Send(session, new GameMsg_S2C_Party_JoinRes { m_nMsgCode = m_Parties.Exists(p => p.m_nPartyID == request.m_nPartyID) ? Code_OK : 1u }));
            On<GameMsg_C2S_RefreshBlindBox>(GameMsgType.MSG_C2S_RefreshBlindBox, GameMsg_C2S_RefreshBlindBox.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_RefreshBlindBoxRes res = new GameMsg_S2C_RefreshBlindBoxRes { m_nSeriesID = request.m_nSeriesID };
                if (request.m_nSeriesID == BlindBoxSeries)
                {
                    res.m_listStyle.AddRange(s_BlindBoxStyles);
                }
                else
                {
                    res.m_nMsgCode = 1;
                }
                Send(session, res);
            });
            On<GameMsg_C2S_BuyBlindBox>(GameMsgType.MSG_C2S_BuyBlindBox, GameMsg_C2S_BuyBlindBox.CreateMsg, BuyBlindBox);
            On<GameMsg_C2S_OpenBlindBox>(GameMsgType.MSG_C2S_OpenBlindBox, GameMsg_C2S_OpenBlindBox.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_OpenBlindBoxRes res = new GameMsg_S2C_OpenBlindBoxRes { m_nID = request.m_nID };
                BlindBoxInfo box = session.Role.BlindBoxes.Find(b => b.m_nID == request.m_nID);
                if (box == null || box.m_bOpen)
                {
                    res.m_nMsgCode = 1;
                    Send(session, res);
                    return;
                }
                box.m_bOpen = true;
                Give(session, (601 + box.m_nType) + ",1,0");
                Send(session, res);
            });
            On<GameMsg_C2S_GetGrowthLineInfo>(GameMsgType.MSG_C2S_GetGrowthLineInfo, GameMsg_C2S_GetGrowthLineInfo.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_GetGrowthLineInfoRes res = new GameMsg_S2C_GetGrowthLineInfoRes();
                res.m_listGetReward.AddRange(session.Role.GrowthLineTaken);
                foreach (uint func in s_GrowthLine.Keys)
                {
                    if (!session.Role.GrowthLineTaken.Contains(func))
                    {
                        res.m_listUnGetReward.Add(func);
                    }
                }
                Send(session, res);
            });
            // A function's reward is given once, when the role's level has unlocked it; else 1.
            On<GameMsg_C2S_GetGrowthLineReward>(GameMsgType.MSG_C2S_GetGrowthLineReward, GameMsg_C2S_GetGrowthLineReward.CreateMsg, (session, request) =>
            {
                KeyValuePair<ushort, string> func;
                GameMsg_S2C_GetGrowthLineRewardRes res = new GameMsg_S2C_GetGrowthLineRewardRes();
                if (!s_GrowthLine.TryGetValue(request.m_nFuncID, out func) || session.Role.Level < func.Key || session.Role.GrowthLineTaken.Contains(request.m_nFuncID))
                {
                    res.m_nResult = 1;
                }
                else
                {
                    session.Role.GrowthLineTaken.Add(request.m_nFuncID);
                    Give(session, func.Value);
                }
                Send(session, res);
            });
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
            On<GameMsg_C2S_GetWishingWellInfo>(GameMsgType.MSG_C2S_GetWishingWellInfo, GameMsg_C2S_GetWishingWellInfo.CreateMsg, (session, request) =>
            {
                GameMsg_S2C_GetWishingWellInfoRes res = new GameMsg_S2C_GetWishingWellInfoRes();
                res.m_listRecord.Add(WishRecord(session.Role, eWishingWellType.Angel));
                res.m_listRecord.Add(WishRecord(session.Role, eWishingWellType.Sprite));
                foreach (KeyValuePair<uint, uint> pool in session.Role.PoolWishes)
                {
                    res.m_listPoolCount.Add(new WishPoolCount { m_nPoolID = pool.Key, m_nCount = pool.Value });
                }
                OfferStarExchanges(session.Role, res);
                Send(session, res);
            });
            On<GameMsg_C2S_WishingWellCall>(GameMsgType.MSG_C2S_WishingWellCall, GameMsg_C2S_WishingWellCall.CreateMsg, WishingWellCall);
            On<GameMsg_C2S_GetMonthQuestInfo>(GameMsgType.MSG_C2S_GetMonthQuestInfo, GameMsg_C2S_GetMonthQuestInfo.CreateMsg,
                // The monthly activity that runs: t_quest_monthly_config's activity 1.
                (session, request) => Send(session, new GameMsg_S2C_GetMonthQuestInfoRes { m_nActivityID = 1 }));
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

        /// <summary>Buys a box for each chosen slot of the series' shop, in gold; refused (code 1)
        /// for another series or a slot it lacks, and (code 2) when the role has too little gold.</summary>
        private void BuyBlindBox(Session session, GameMsg_C2S_BuyBlindBox request)
        {
            Role role = session.Role;
            GameMsg_S2C_BuyBlindBoxRes res = new GameMsg_S2C_BuyBlindBoxRes();
            if (request.m_nSeriesID != BlindBoxSeries || request.m_listSlot.Count == 0 || request.m_listSlot.Exists(slot => slot >= s_BlindBoxStyles.Length))
            {
                res.m_nMsgCode = 1;
            }
            else if (!Spend(role, MallCurrencyType.MallCurrencyType_Gold, BlindBoxPrice * (uint)request.m_listSlot.Count))
            {
                res.m_nMsgCode = 2;
            }
            else
            {
                foreach (ushort slot in request.m_listSlot)
                {
                    BlindBoxInfo box = new BlindBoxInfo { m_nID = (uint)m_nNextItemID++, m_nType = s_BlindBoxStyles[slot] };
                    role.BlindBoxes.Add(box);
                    res.m_listBox.Add(box);
                }
                PushMoney(session);
            }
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

        private WishingWellRecord WishRecord(Role role, eWishingWellType type)
        {
            uint next;
            role.NextFreeWish.TryGetValue(type, out next);
            return new WishingWellRecord { m_nType = (byte)type, m_LeftFreeCount = next <= ServerTime() ? 1u : 0u, m_LastFreeTime = next };
        }

        /// <summary>A wish of 1, 10 or 100 coins in a pool: a single wish is free once a day, else
        /// the well's coins are taken (code 1 when the role has too few, or no such pool); each
        /// coin gives the pool's gift.</summary>
        private void WishingWellCall(Session session, GameMsg_C2S_WishingWellCall request)
        {
            Role role = session.Role;
            GameMsg_S2C_WishingWellCallRes res = new GameMsg_S2C_WishingWellCallRes();
            res.m_nPoolID = request.m_nPoolID;
            eWishingWellType type;
            uint count = request.m_nCallType;
            if (!s_WishPools.TryGetValue(request.m_nPoolID, out type) || (count != (byte)eWishingWellCallType.One && count != (byte)eWishingWellCallType.Ten && count != (byte)eWishingWellCallType.Hundred))
            {
                res.m_nMsgCode = 1;
                Send(session, res);
                return;
            }
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            if (count == (byte)eWishingWellCallType.One && WishRecord(role, type).m_LeftFreeCount > 0)
            {
                role.NextFreeWish[type] = (uint)(ServerTime() + Day);
            }
            else
            {
                Item coins = role.Items.Find(i => i.m_nType == (type == eWishingWellType.Angel ? AngelCoinItem : SpriteCoinItem));
                if (coins == null || !TakeItem(role, coins.m_nID, count, update))
                {
                    res.m_nMsgCode = 1;
                    Send(session, res);
                    return;
                }
            }
            uint wishes;
            role.PoolWishes.TryGetValue(request.m_nPoolID, out wishes);
            role.PoolWishes[request.m_nPoolID] = wishes + count;
            AddItem(role, WishGiftItem, count, update);
            Send(session, update);
            res.m_Record = WishRecord(role, type);
            res.m_listItems.Add(new RewardItemElem { m_nItemID = WishGiftItem, m_nCount = count });
            Send(session, res);
        }

        /// <summary>The role's achievements (made at its first login) and the milestones it took.</summary>
        private void PushAchievements(Session session, Role role)
        {
            if (role.Achievements == null)
            {
                role.Achievements = new Dictionary<uint, AchievementInfo>();
                foreach (uint id in s_Achievements.Keys)
                {
                    role.Achievements[id] = new AchievementInfo { m_nAchieveID = id, m_nState = id == 1 ? EAchievementState.EAchievementState_Completed : EAchievementState.EAchievementState_Processing };
                }
            }
            GameMsg_S2C_SyncAchievementList sync = new GameMsg_S2C_SyncAchievementList();
            sync.m_listAchievement.AddRange(role.Achievements.Values);
            sync.m_listRewardScore.AddRange(role.MilestonesTaken);
            Send(session, sync);
        }

        /// <summary>An achievement reached gives its reward once; else refused (code 1).</summary>
        private void TakeAchievementReward(Session session, GameMsg_C2S_GetFinishAchievementReward request)
        {
            GameMsg_S2C_GetFinishAchievementRewardRes res = new GameMsg_S2C_GetFinishAchievementRewardRes();
            AchievementInfo info;
            if (!session.Role.Achievements.TryGetValue(request.m_nAchieveID, out info) || info.m_nState != EAchievementState.EAchievementState_Completed)
            {
                res._nMsgCode = 1;
                Send(session, res);
                return;
            }
            info.m_nState = EAchievementState.EAchievementState_Reward;
            string reward = s_Achievements[request.m_nAchieveID].Value;
            res.m_listItems.Add(new RewardItemElem(reward));
            Give(session, reward);
            Send(session, res);
        }

        /// <summary>Gives the milestones asked for that the points of the achievements reached
        /// cover and that are not taken; refused (code 1) when none is.</summary>
        private void TakeMilestones(Session session, System.Predicate<uint> asked)
        {
            uint total = 0;
            foreach (AchievementInfo info in session.Role.Achievements.Values)
            {
                if (info.m_nState != EAchievementState.EAchievementState_Processing)
                {
                    total += s_Achievements[info.m_nAchieveID].Key;
                }
            }
            GameMsg_S2C_GetAchievementRewardRes res = new GameMsg_S2C_GetAchievementRewardRes();
            foreach (KeyValuePair<uint, string> milestone in s_AchievementMilestones)
            {
                if (asked(milestone.Key) && milestone.Key <= total && !session.Role.MilestonesTaken.Contains(milestone.Key))
                {
                    session.Role.MilestonesTaken.Add(milestone.Key);
                    res.m_nLastScore.Add(milestone.Key);
                    Give(session, milestone.Value);
                }
            }
            res.m_nMsgCode = res.m_nLastScore.Count > 0 ? Code_OK : 1u;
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
