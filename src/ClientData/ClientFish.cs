using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The aquarium and fishing: the player's own fish, capacity, handbook and record, the family's
    /// aquariums, and the cast under way. The server's replies fill it, and the windows hear of
    /// each change through the messenger.
    /// </summary>
    public class ClientFish : CSingleton<ClientFish>, IClentDataProcesser
    {
        /// <summary>
        /// The fish food item, of which one feeds one fish.
        /// </summary>
        public const uint FoodItemID = 94;

        public Dictionary<long, FishInfo> myAquariumFishDir = new Dictionary<long, FishInfo>();
        /// <summary>
        /// Fish kinds lit in the handbook; true once the kind's reward has been taken.
        /// </summary>
        public Dictionary<uint, bool> myHandbookDir = new Dictionary<uint, bool>();
        public List<FishInfo> enWaterFishList = new List<FishInfo>();
        public List<RewardItemElem> rewardItemList = new List<RewardItemElem>();
        public List<RewardItemElem> collectRewardItems = new List<RewardItemElem>();
        /// <summary>
        /// Family members sent a fish today.
        /// </summary>
        public List<uint> sendList = new List<uint>();
        public Dictionary<uint, OtherRolerFish> familyRolerFish = new Dictionary<uint, OtherRolerFish>();
        public OtherRolerFish otherRolerFish;
        /// <summary>
        /// Collections made today in the family's aquariums.
        /// </summary>
        public uint curCollectCountOfFriamy;
        /// <summary>
        /// Tells whether some fish has something to collect.
        /// </summary>
        public Action<bool> FishChangeEvent;

        public Room.FishingParameter CurFishParame;
        public uint FishingFoodID;

        private uint m_Capacity;
        private Dictionary<uint, uint> m_DeadFish = new Dictionary<uint, uint>();
        private Action<string, List<FishDayData>, bool> m_OnDaily;
        private Action m_OnDelFish;

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        /// <summary>
        /// Whether the own aquarium was asked for and the answer is not in yet.
        /// </summary>
        public bool AquariumInfoAsked { get; private set; }

        public uint AquariumDefCapCount
        {
            get { return Config_t_aquarium_constant.Singleton.GetConfig(1).f_Default_Capacity; }
        }

        public uint AquariumMaxCapCount
        {
            get { return AquariumDefCapCount + Config_t_aquarium_constant.Singleton.GetConfig(1).f_Capacity_Limit; }
        }

        /// <summary>
        /// The aquarium's capacity: the default one until the server tells of an extension.
        /// </summary>
        public uint AquariumCapCount
        {
            get { return m_Capacity > 0 ? m_Capacity : AquariumDefCapCount; }
        }

        public uint AquariumFoodCount
        {
            get { return CSingleton<ClientItem>.Singleton.GetItemAllCount(FoodItemID); }
        }

        /// <summary>
        /// The bait chosen for fishing that the player holds.
        /// </summary>
        public uint FishFoodCount
        {
            get { return FishingFoodID == 0 ? 0 : CSingleton<ClientItem>.Singleton.GetItemAllCount(FishingFoodID); }
        }

        #region IClentDataProcesser
        public void RegisterMessage()
        {
            FishProcesser fish = ClientHandle.FishHandle;
            fish.getMyAquariumInfoRes = OnGetFishRes;
            fish.getExtendAquariumRes = OnExtendAquariumRes;
            fish.getHandBookRes = OnFishHandbookRes;
            fish.getStartFishRes = OnStartFishingRes;
            fish.getEndFishRes = OnEndFishingRes;
            fish.getEnWaterRes = OnIntoAquariumRes;
            fish.getDelFishRes = OnDeleteAquariumRes;
            fish.getSendFishRes = OnSendFamilyRes;
            fish.getExchangeFishRes = OnExchangeRes;
            fish.getFeedFishRes = OnFeedRes;
            fish.getFishEatRes = OnEatRes;
            fish.getRewardRes = OnRewardRes;
            fish.getVisitRes = OnVisitRes;
            fish.getFishCollectRes = OnCollectRes;
            fish.getAquariumData = OnDaily;
            fish.getRewardAllRes = OnRewardAllRes;
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetFamilyAquariumRes>(GameMsgType.MSG_S2C_GetFamilyAquariumRes, GameMsg_S2C_GetFamilyAquariumRes.CreateMsg, OnGetFamilyAquariumRes);
        }

        public void RemoveMessage()
        {
            FishProcesser fish = ClientHandle.FishHandle;
            fish.getMyAquariumInfoRes = null;
            fish.getExtendAquariumRes = null;
            fish.getHandBookRes = null;
            fish.getStartFishRes = null;
            fish.getEndFishRes = null;
            fish.getEnWaterRes = null;
            fish.getDelFishRes = null;
            fish.getSendFishRes = null;
            fish.getExchangeFishRes = null;
            fish.getFeedFishRes = null;
            fish.getFishEatRes = null;
            fish.getRewardRes = null;
            fish.getVisitRes = null;
            fish.getFishCollectRes = null;
            fish.getAquariumData = null;
            fish.getRewardAllRes = null;
            ClientHandle.SetMsgHandler<GameMsg_S2C_GetFamilyAquariumRes>(GameMsgType.MSG_S2C_GetFamilyAquariumRes, null);
        }

        public void ClearData()
        {
            myAquariumFishDir.Clear();
            myHandbookDir.Clear();
            enWaterFishList.Clear();
            rewardItemList.Clear();
            sendList.Clear();
            familyRolerFish.Clear();
            otherRolerFish = null;
            curCollectCountOfFriamy = 0;
            m_Capacity = 0;
            AquariumInfoAsked = false;
            m_DeadFish.Clear();
            m_OnDaily = null;
            m_OnDelFish = null;
            ClearCollectData();
            ClearFishingData();
        }

        public void Update()
        {
        }
        #endregion

        #region 自己的水族馆
        public void GetSelfAquariumInfo()
        {
            AquariumInfoAsked = true;
            ClientHandle.SendMsg(new GameMsg_C2S_GetFish());
        }

        private void OnGetFishRes(GameMsg_S2C_GetFishRes msg)
        {
            AquariumInfoAsked = false;
            uint oldCapacity = AquariumCapCount;
            int oldCount = myAquariumFishDir.Count;
            m_Capacity = msg.m_nCapacity;
            myAquariumFishDir.Clear();
            foreach (FishInfo fish in msg.m_listFish)
            {
                myAquariumFishDir[fish.m_nFishID] = fish;
            }
            myHandbookDir.Clear();
            foreach (uint fishType in msg.m_listHandbook)
            {
                myHandbookDir[fishType] = msg.m_listHandbookReward.Contains(fishType);
            }
            foreach (RewardItemElem dead in msg.m_listDeadFish)
            {
                uint count;
                m_DeadFish.TryGetValue(dead.m_nItemID, out count);
                m_DeadFish[dead.m_nItemID] = count + dead.m_nCount;
            }
            curCollectCountOfFriamy = msg.m_nCollectCount;
            sendList.Clear();
            sendList.AddRange(msg.m_listSendFamily);
            // The capacity's label shows the fish in it too.
            if (oldCapacity != AquariumCapCount || oldCount != myAquariumFishDir.Count)
            {
                Messenger.Broadcast("str_OnAquariumCapChange");
            }
            Messenger.Broadcast("str_OnAquariumUpdateInfo");
            FishChangeEvent?.Invoke(CheckAquariumCanRewardAll());
        }

        /// <summary>
        /// The fish that starved since this was last asked, by kind: how many of each.
        /// </summary>
        public Dictionary<uint, uint> GetLastFishList()
        {
            Dictionary<uint, uint> dead = m_DeadFish;
            m_DeadFish = new Dictionary<uint, uint>();
            return dead;
        }

        public List<long> GetAllFishList()
        {
            return new List<long>(myAquariumFishDir.Keys);
        }

        /// <summary>
        /// The fish that are hungry (fed to 0).
        /// </summary>
        public List<long> GetHangerFishIDList()
        {
            List<long> list = new List<long>();
            foreach (FishInfo fish in myAquariumFishDir.Values)
            {
                if (fish.m_nHunger == 0)
                {
                    list.Add(fish.m_nFishID);
                }
            }
            return list;
        }

        public bool CheckAquariumCanRewardAll()
        {
            foreach (FishInfo fish in myAquariumFishDir.Values)
            {
                if (fish.m_listDrop.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void SendExtendAquariumCup(GameMsg_C2S_ExtendAquarium msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnExtendAquariumRes(GameMsg_S2C_ExtendAquariumRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            m_Capacity = msg.m_nCapacity;
            Messenger.Broadcast("str_OnAquariumCapChange");
        }

        /// <summary>
        /// Takes fish out of the aquarium; onSuccess runs once the server has done it.
        /// </summary>
        public void SendDelFish(GameMsg_C2S_DeleteAquarium msg, Action onSuccess)
        {
            m_OnDelFish = onSuccess;
            ClientHandle.SendMsg(msg);
        }

        private void OnDeleteAquariumRes(GameMsg_S2C_DeleteAquariumRes msg)
        {
            Action onSuccess = m_OnDelFish;
            m_OnDelFish = null;
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            foreach (long id in msg.m_listFishID)
            {
                myAquariumFishDir.Remove(id);
            }
            Messenger<List<long>>.Broadcast("str_OnAquariumDelFish", msg.m_listFishID);
            FishChangeEvent?.Invoke(CheckAquariumCanRewardAll());
            onSuccess?.Invoke();
        }

        private void OnIntoAquariumRes(GameMsg_S2C_IntoAquariumRes msg)
        {
            enWaterFishList = msg.m_listFish;
            foreach (FishInfo fish in msg.m_listFish)
            {
                myAquariumFishDir[fish.m_nFishID] = fish;
            }
            Messenger.Broadcast("str_OnAquariumEnWater");
        }

        public void SendExchangeFish(GameMsg_C2S_Exchange msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnExchangeRes(GameMsg_S2C_ExchangeRes msg)
        {
            if (CheckResult(msg.m_nResult))
            {
                Messenger<GameMsg_S2C_ExchangeRes>.Broadcast("str_OnAquariumExchange", msg);
            }
        }

        public void SendFishHandBook(GameMsg_C2S_FishHandbook msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnFishHandbookRes(GameMsg_S2C_FishHandbookRes msg)
        {
            if (CheckResult(msg.m_nResult))
            {
                myHandbookDir[msg.m_nFishType] = true;
                Messenger.Broadcast("str_OnFishHandBookRes");
            }
        }

        /// <summary>
        /// Asks for the aquarium's record; onReturn gets it oldest first, or the error.
        /// </summary>
        public void GetFishDataInfo(Action<string, List<FishDayData>, bool> onReturn)
        {
            m_OnDaily = onReturn;
            ClientHandle.SendMsg(new GameMsg_C2S_Daily());
        }

        private void OnDaily(GameMsg_S2C_Daily msg)
        {
            List<FishDailyInfo> records = new List<FishDailyInfo>(msg.m_listDaily);
            records.Sort((a, b) => a.m_nTime.CompareTo(b.m_nTime));
            List<FishDayData> list = new List<FishDayData>();
            foreach (FishDailyInfo record in records)
            {
                DateTime date = DateTimeOffset.FromUnixTimeSeconds(record.m_nTime).LocalDateTime;
                list.Add(new FishDayData
                {
                    year = (uint)date.Year,
                    month = (uint)date.Month,
                    day = (uint)date.Day,
                    oldroleid = record.m_nRoleID,
                    action = record.m_nAction,
                    itemid = record.m_nItemID,
                    itemnum = record.m_nCount,
                });
            }
            Messenger<GameMsg_S2C_Daily>.Broadcast("str_OnS2CUpdateDailyInfo", msg);
            Action<string, List<FishDayData>, bool> onReturn = m_OnDaily;
            m_OnDaily = null;
            onReturn?.Invoke("", list, true);
        }
        #endregion

        #region 投喂
        /// <summary>
        /// Drops food into an aquarium, the player's own or a family member's (isSelf false).
        /// </summary>
        public void SendFeedFish(GameMsg_C2S_Feed msg, bool isSelf = true)
        {
            ClientHandle.SendMsg(msg);
        }

        /// <summary>
        /// Feeds every fish (all) or the hungry ones at once, one food each. Short of food,
        /// onLack gets how many are missing and nothing is sent.
        /// </summary>
        public void SendFeedAllFish(Action<uint> onLack, bool all, Action onSent)
        {
            List<long> fishs = all ? GetAllFishList() : GetHangerFishIDList();
            uint food = AquariumFoodCount;
            if (food < fishs.Count)
            {
                onLack?.Invoke((uint)fishs.Count - food);
                return;
            }
            GameMsg_C2S_Feed msg = new GameMsg_C2S_Feed();
            msg.m_nOwnerID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
            msg.m_feed.m_nItemID = FoodItemID;
            msg.m_feed.m_nCount = (uint)fishs.Count;
            msg.m_feed.m_nMatune = -1;
            msg.m_listFishID = fishs;
            ClientHandle.SendMsg(msg);
            onSent?.Invoke();
        }

        private void OnFeedRes(GameMsg_S2C_FeedRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            bool feedAll = msg.m_listFishID.Count > 0;
            if (feedAll && msg.m_nOwnerID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                // Fed at once, the fish are full again: the server's numbers come with the info.
                GetSelfAquariumInfo();
            }
            Messenger<uint, bool>.Broadcast("str_OnAquariumFeedFish", msg.m_nOwnerID, feedAll);
        }

        public void SendFishEat(GameMsg_C2S_Eat msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnEatRes(GameMsg_S2C_EatRes msg)
        {
            FishInfo fish = FindFish(msg.m_nOwnerID, msg.m_nFishID);
            if (fish != null)
            {
                fish.m_nHunger += msg.m_nAddValue;
            }
            Messenger<GameMsg_S2C_EatRes>.Broadcast("str_OnAquariumFishEat", msg);
        }

        private FishInfo FindFish(uint ownerID, long fishID)
        {
            FishInfo fish = null;
            OtherRolerFish other;
            if (otherRolerFish != null && otherRolerFish.m_nRoleID == ownerID)
            {
                otherRolerFish.m_mapFish.TryGetValue(fishID, out fish);
            }
            else if (familyRolerFish.TryGetValue(ownerID, out other))
            {
                other.m_mapFish.TryGetValue(fishID, out fish);
            }
            if (fish == null)
            {
                myAquariumFishDir.TryGetValue(fishID, out fish);
            }
            return fish;
        }
        #endregion

        #region 收获
        /// <summary>
        /// Collects what one of the player's own fish dropped.
        /// </summary>
        public void SendReward(long fishID)
        {
            GameMsg_C2S_Reward msg = new GameMsg_C2S_Reward();
            msg.m_nFishID = fishID;
            ClientHandle.SendMsg(msg);
        }

        private void OnRewardRes(GameMsg_S2C_RewardRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            FishInfo fish;
            if (myAquariumFishDir.TryGetValue(msg.m_nFishID, out fish))
            {
                fish.m_listDrop.Clear();
            }
            rewardItemList = msg.m_listReward;
            Messenger.Broadcast("str_OnAquariumRewards");
            Messenger.Broadcast("str_OnAquariumUpdateInfo");
            FishChangeEvent?.Invoke(CheckAquariumCanRewardAll());
        }

        public void SendOneClickCollect()
        {
            ClientHandle.SendMsg(new GameMsg_C2S_RewardAll());
        }

        private void OnRewardAllRes(GameMsg_S2C_RewardAllRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            rewardItemList = msg.m_listReward;
            Messenger.Broadcast("str_OnAquariumRewards");
            Messenger.Broadcast("str_OnOneCollectAll");
            FishChangeEvent?.Invoke(CheckAquariumCanRewardAll());
        }

        /// <summary>
        /// Collects what a fish in a family member's aquarium dropped.
        /// </summary>
        public void SendCollect(uint ownerID, long fishID)
        {
            GameMsg_C2S_Collect msg = new GameMsg_C2S_Collect();
            msg.m_nOwnerID = ownerID;
            msg.m_nFishID = fishID;
            ClientHandle.SendMsg(msg);
        }

        private void OnCollectRes(GameMsg_S2C_CollectRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            FishInfo fish = FindFish(msg.m_nOwnerID, msg.m_nFishID);
            if (fish != null)
            {
                fish.m_listDrop.Clear();
            }
            curCollectCountOfFriamy = msg.m_nCollectCount;
            collectRewardItems = msg.m_listReward;
            Messenger.Broadcast("str_OnAquariumCollect");
        }

        public void ClearCollectData()
        {
            collectRewardItems = new List<RewardItemElem>();
        }
        #endregion

        #region 家属
        public void SendGetFamilysAquarium()
        {
            ClientHandle.SendMsg(new GameMsg_C2S_GetFamilyAquarium());
        }

        private void OnGetFamilyAquariumRes(GameMsg_S2C_GetFamilyAquariumRes msg)
        {
            familyRolerFish.Clear();
            foreach (OtherRolerFish roler in msg.m_listRolerFish)
            {
                familyRolerFish[roler.m_nRoleID] = roler;
            }
            Messenger.Broadcast("str_OnAquariumGetFamilyInfo");
        }

        public void SendVisit(GameMsg_C2S_Visit msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnVisitRes(GameMsg_S2C_VisitRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            otherRolerFish = msg.m_RolerFish;
            curCollectCountOfFriamy = msg.m_nCollectCount;
            Messenger.Broadcast("str_OnAquariumVisit");
        }

        /// <summary>
        /// Sends a family member a fish of this kind, once a day each.
        /// </summary>
        public void SendSendFish(GameMsg_C2S_SendFamily msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnSendFamilyRes(GameMsg_S2C_SendFamilyRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                return;
            }
            if (!sendList.Contains(msg.m_nFamilyID))
            {
                sendList.Add(msg.m_nFamilyID);
            }
            Messenger.Broadcast("str_OnAquariumSendFish");
        }
        #endregion

        #region 钓鱼
        private void OnStartFishingRes(GameMsg_S2C_StartFishingRes msg)
        {
            if (!CheckResult(msg.m_nResult))
            {
                Messenger.Broadcast("str_OnFishNoFood");
                return;
            }
            Messenger<StartFishType>.Broadcast("str_OnAquariumStartFishType", new StartFishType { fishType = msg.m_nFishType, fishSecond = msg.m_fSecond });
        }

        /// <summary>
        /// Ends the cast: m_bGetFish says whether the player struck in time.
        /// </summary>
        public void SendEndFish(GameMsg_C2S_EndFishing msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnEndFishingRes(GameMsg_S2C_EndFishingRes msg)
        {
            Messenger<uint>.Broadcast("str_OnAquariumEndFishRes", msg.m_nFishType);
        }

        public void ClearFishingData()
        {
            CurFishParame = null;
            FishingFoodID = 0;
        }
        #endregion

        private static bool CheckResult(ushort result)
        {
            if (result != 0)
            {
                UIMessageMgr.ShowMessageTipsById(result.ToString());
                return false;
            }
            return true;
        }
    }
}
