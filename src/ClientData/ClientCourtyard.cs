using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The courtyard: where the player is (in or out of their own courtyard, or in another's), the
    /// courtyard they are in, and who may visit their own.
    /// </summary>
    public partial class ClientCourtyard : CSingleton<ClientCourtyard>, IClentDataProcesser
    {
        public eCourtyardRoomState selfState = eCourtyardRoomState.SelfOutRoom;
        public HomeInfo CurHomeInfo = new HomeInfo();
        public EHomeVisit mySelfVisitRoot = EHomeVisit.EHomeVisit_All;
        /// <summary>
        /// The order whose help is asked for, the players picked to help, and those listed.
        /// </summary>
        public long order_singleID_help;
        public List<uint> selected_playerID = new List<uint>();
        public List<HomeFriendsInfo> m_playerList = new List<HomeFriendsInfo>();
        /// <summary>
        /// The courtyard shop's goods bought, by goods.
        /// </summary>
        private Dictionary<uint, uint> m_PurchaseCounts = new Dictionary<uint, uint>();
        /// <summary>
        /// The fields of the courtyard the player is in, and the seeds planted and fertilizers
        /// used today.
        /// </summary>
        private GameMsg_S2C_SyncHomeField m_Fields = new GameMsg_S2C_SyncHomeField();

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        /// <summary>
        /// Whose courtyard the player is in.
        /// </summary>
        public uint CurHomeID
        {
            get { return CurHomeInfo.m_nRoleID; }
        }

        public void RegisterMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_SyncHomeInfo>(GameMsgType.MSG_S2C_SyncHomeInfo, GameMsg_S2C_SyncHomeInfo.CreateMsg, OnSyncHomeInfo);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ChangeHomePetShowRes>(GameMsgType.MSG_S2C_ChangeHomePetShowRes, GameMsg_S2C_ChangeHomePetShowRes.CreateMsg, OnChangeHomePetShowRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ChangeHomeSpriteShowRes>(GameMsgType.MSG_S2C_ChangeHomeSpriteShowRes, GameMsg_S2C_ChangeHomeSpriteShowRes.CreateMsg, OnChangeHomeSpriteShowRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ChangeHomePetNameRes>(GameMsgType.MSG_S2C_ChangeHomePetNameRes, GameMsg_S2C_ChangeHomePetNameRes.CreateMsg, OnChangeHomePetNameRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_HomeSynthesizeRes>(GameMsgType.MSG_S2C_HomeSynthesizeRes, GameMsg_S2C_HomeSynthesizeRes.CreateMsg, OnHomeSynthesizeRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_HomeBuyItemsRes>(GameMsgType.MSG_S2C_HomeBuyItemsRes, GameMsg_S2C_HomeBuyItemsRes.CreateMsg, OnHomeBuyItemsRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_HomePurchaseShopItemRes>(GameMsgType.MSG_S2C_HomePurchaseShopItemRes, GameMsg_S2C_HomePurchaseShopItemRes.CreateMsg, OnHomePurchaseShopItemRes);
            ClientHandle.SetMsgHandler<GameMsg_S2C_SyncHomeField>(GameMsgType.MSG_S2C_SyncHomeField, GameMsg_S2C_SyncHomeField.CreateMsg, OnSyncHomeField);
        }

        public void RemoveMessage()
        {
            ClientHandle.SetMsgHandler<GameMsg_S2C_SyncHomeInfo>(GameMsgType.MSG_S2C_SyncHomeInfo, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ChangeHomePetShowRes>(GameMsgType.MSG_S2C_ChangeHomePetShowRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ChangeHomeSpriteShowRes>(GameMsgType.MSG_S2C_ChangeHomeSpriteShowRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_ChangeHomePetNameRes>(GameMsgType.MSG_S2C_ChangeHomePetNameRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_HomeSynthesizeRes>(GameMsgType.MSG_S2C_HomeSynthesizeRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_HomeBuyItemsRes>(GameMsgType.MSG_S2C_HomeBuyItemsRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_HomePurchaseShopItemRes>(GameMsgType.MSG_S2C_HomePurchaseShopItemRes, null);
            ClientHandle.SetMsgHandler<GameMsg_S2C_SyncHomeField>(GameMsgType.MSG_S2C_SyncHomeField, null);
        }

        public void ClearData()
        {
            selfState = eCourtyardRoomState.SelfOutRoom;
            CurHomeInfo = new HomeInfo();
            mySelfVisitRoot = EHomeVisit.EHomeVisit_All;
            order_singleID_help = 0;
            selected_playerID.Clear();
            m_playerList.Clear();
            m_PurchaseCounts.Clear();
            m_Fields = new GameMsg_S2C_SyncHomeField();
        }

        public void Update()
        {
        }

        /// <summary>
        /// The courtyard level at which the workshop makes furniture.
        /// </summary>
        public uint WorkshopLevel
        {
            get { return Config_t_home_constant.Singleton.Array[0].f_LimitedLevelMake; }
        }

        private void OnSyncHomeField(GameMsg_S2C_SyncHomeField msg)
        {
            m_Fields = msg;
        }

        /// <summary>
        /// Sows a seed in as many free fields as the message asks, at one click; once the server
        /// answers, the plant panel takes clicks again and onReturn runs.
        /// </summary>
        public void SendOneClick_Plant(GameMsg_C2S_OneClick_Plant msg, Action onReturn)
        {
            ClientHandle.SendMsg_OneClickPlant(msg, (GameMsg_S2C_OneClick_PlantRes r) =>
            {
                Messenger<bool>.Broadcast("str_OnPlantPanelCanClick", true);
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                    return;
                }
                onReturn?.Invoke();
            });
        }

        /// <summary>
        /// Fertilizes the own courtyard's growing fields at one click; onReturn gets how many
        /// fertilizers the server used.
        /// </summary>
        public void SendOneClick_FertilizePlant(GameMsg_C2S_OneClick_Fertilize msg, Action<int> onReturn)
        {
            ClientHandle.SendMsg_OneClickFertilize(msg, (GameMsg_S2C_OneClick_FertilizeRes r) =>
            {
                Messenger<bool>.Broadcast("str_OnPlantPanelCanClick", true);
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                    return;
                }
                onReturn?.Invoke(r.m_nUseCount);
            });
        }

        /// <summary>
        /// Fertilizes the visited courtyard's growing fields at one click.
        /// </summary>
        public void SendOneClickFertilizerOther(GameMsg_C2S_VisitOneClickFertilizer msg, Action onReturn)
        {
            ClientHandle.SendMsg_VisitOneClickFertilizer(msg, (GameMsg_S2C_VisitOneClickFertilizerRes r) =>
            {
                Messenger<bool>.Broadcast("str_OnPlantPanelCanClick", true);
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                    return;
                }
                onReturn?.Invoke();
            });
        }

        /// <summary>
        /// Whether a seed or a fertilizer is locked: the courtyard's level is below the one it
        /// needs.
        /// </summary>
        public bool CheckItemIsLock(EHomeItemType type, uint itemID)
        {
            uint needLevel = 0;
            if (type == EHomeItemType.EHomeItemType_Seed)
            {
                Item_t_home_seed seed = Config_t_home_seed.Singleton.GetConfig(itemID);
                needLevel = seed != null ? seed.f_HomeLevelOfUnlock : 0;
            }
            else if (type == EHomeItemType.EHomeItemType_Feri)
            {
                Item_t_home_fertilizer fertilizer = Config_t_home_fertilizer.Singleton.GetConfig(itemID);
                needLevel = fertilizer != null ? fertilizer.f_HomeLevelOfUnlock : 0;
            }
            return CurHomeInfo.m_nLev < needLevel;
        }

        /// <summary>
        /// The fields unlocked at the courtyard's level with nothing planted.
        /// </summary>
        public uint GetFreeField()
        {
            uint free = 0;
            foreach (Item_t_home_field field in Config_t_home_field.Singleton.Array)
            {
                if (field.f_HomeLevelOfUnlock <= CurHomeInfo.m_nLev
                    && !m_Fields.m_listField.Exists(f => f.m_nFieldID == field.f_FieldID && f.m_nSeedID != 0))
                {
                    free++;
                }
            }
            return free;
        }

        /// <summary>
        /// The seeds the player may still plant today.
        /// </summary>
        public uint DayPlantCount()
        {
            uint max = Config_t_home_constant.Singleton.Array[0].f_DailySeedingTimes;
            return max > m_Fields.m_nDayPlantCount ? max - m_Fields.m_nDayPlantCount : 0;
        }

        /// <summary>
        /// The fertilizers the player may still use today in others' courtyards.
        /// </summary>
        public uint DayShifeiCount()
        {
            uint max = Config_t_home_constant.Singleton.Array[0].f_DailyFertilizationTimes;
            return max > m_Fields.m_nDayFertilizeCount ? max - m_Fields.m_nDayFertilizeCount : 0;
        }

        public bool CheckWorkshopLevel()
        {
            return CurHomeInfo.m_nLev >= WorkshopLevel;
        }

        /// <summary>
        /// The role level at which the courtyard opens.
        /// </summary>
        public static uint GetCourtyardOpenLevel()
        {
            Item_t_levellock config = Config_t_levellock.Singleton.GetConfig((uint)eFuncOpenKey.Courtyard);
            return config != null ? config.f_UnlockLevel : 0;
        }

        /// <summary>
        /// Makes a furniture recipe in the workshop; the answer goes to "OnSynthetiseRes", as
        /// the other recipes' do.
        /// </summary>
        public void SendHomeSynthesize(uint formulaID, ushort count)
        {
            GameMsg_C2S_HomeSynthesize msg = new GameMsg_C2S_HomeSynthesize();
            msg.m_nFormulaID = formulaID;
            msg.m_nCount = count;
            ClientHandle.SendMsg(msg);
        }

        private void OnHomeSynthesizeRes(GameMsg_S2C_HomeSynthesizeRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
            }
            Messenger<bool>.Broadcast("OnSynthetiseRes", msg.m_nResult == 0);
        }

        /// <summary>
        /// Buys courtyard items; the items bought go to "str_OnBuyItemRes".
        /// </summary>
        public void SendHomeBuyItems(GameMsg_C2S_HomeBuyItems msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnHomeBuyItemsRes(GameMsg_S2C_HomeBuyItemsRes msg)
        {
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                return;
            }
            Messenger<List<HomeItemInfo>>.Broadcast("str_OnBuyItemRes", msg.m_listInfo);
        }

        /// <summary>
        /// Whether the shop's goods have a purchase limit (a day's or a total) and how many more
        /// may be bought under it.
        /// </summary>
        public CourtyardPurchaseInfo GetPurchaseInfo(uint itemID)
        {
            CourtyardPurchaseInfo info = new CourtyardPurchaseInfo();
            Item_t_home_purchase config = Config_t_home_purchase.Singleton.GetConfig(itemID);
            if (config == null)
            {
                return info;
            }
            uint limit = config.f_LimitedTimesPerDay > 0 ? config.f_LimitedTimesPerDay : config.f_LimitedTimes;
            uint bought;
            m_PurchaseCounts.TryGetValue(itemID, out bought);
            info.HasLimit = limit > 0;
            info.CanBuyCount = limit > bought ? limit - bought : 0;
            return info;
        }

        /// <summary>
        /// Buys goods of the courtyard shop; "OnPurchaseShopItemRes" tells once the server took it.
        /// </summary>
        public void SendGetHomePurchaseShopItem(uint itemID, uint count)
        {
            GameMsg_C2S_HomePurchaseShopItem msg = new GameMsg_C2S_HomePurchaseShopItem();
            msg.m_nItemID = itemID;
            msg.m_nCount = count;
            ClientHandle.SendMsg(msg);
        }

        private void OnHomePurchaseShopItemRes(GameMsg_S2C_HomePurchaseShopItemRes msg)
        {
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                return;
            }
            uint bought;
            m_PurchaseCounts.TryGetValue(msg.m_nItemID, out bought);
            m_PurchaseCounts[msg.m_nItemID] = bought + msg.m_nCount;
            Messenger.Broadcast("OnPurchaseShopItemRes");
        }

        /// <summary>
        /// The courtyard the player has come into, and where in it they are.
        /// </summary>
        private void OnSyncHomeInfo(GameMsg_S2C_SyncHomeInfo msg)
        {
            selfState = (eCourtyardRoomState)msg.m_nState;
            CurHomeInfo = msg.m_HomeInfo;
            if (selfState != eCourtyardRoomState.OtherOutRoom)
            {
                mySelfVisitRoot = (EHomeVisit)CurHomeInfo.m_nVisit;
            }
        }

        /// <summary>
        /// Asks whether the player may go into this role's courtyard (invited, or on their own);
        /// the server then brings them in, the player enters it, and onCanVisit runs.
        /// </summary>
        public void SendCheckHomeVisit(uint roleID, Action onCanVisit = null, bool isInvite = false)
        {
            GameMsg_C2S_CheckHomeVisit msg = new GameMsg_C2S_CheckHomeVisit();
            msg.m_nRoleID = roleID;
            msg.m_bInvite = isInvite;
            ClientHandle.SendMsg_CheckHomeVisit(msg, (GameMsg_S2C_CheckHomeVisitRes r) =>
            {
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                    return;
                }
                Common.AppInterface.RoomModule.EnterRoom(Room.eRoomModel.CourtyardExternal, new Room.RoomParam { m_StageName = Room.CourtyardExternalRoom.StageName });
                onCanVisit?.Invoke();
            });
        }

        /// <summary>
        /// Who may visit the player's courtyard; onReturn tells whether the server took it.
        /// </summary>
        public void SendHomeChangeCanVisit(GameMsg_C2S_ChangeHomeVisit msg, Action<bool> onReturn)
        {
            ClientHandle.SendMsg_ChangeHomeVisit(msg, (GameMsg_S2C_ChangeHomeVisitRes r) =>
            {
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                }
                onReturn?.Invoke(r.m_nResult == 0);
            });
        }

        /// <summary>
        /// The players of a list (friends, the courtyard's guests, players free to invite).
        /// </summary>
        public void SendGetPlayerInfo(EHomePlayerType type, Action<GameMsg_S2C_GetHomePlayerListRes> onReturn)
        {
            GameMsg_C2S_GetHomePlayerList msg = new GameMsg_C2S_GetHomePlayerList();
            msg.m_nType = (byte)type;
            ClientHandle.SendMsg_GetHomePlayerList(msg, onReturn);
        }

        /// <summary>
        /// The pets of the courtyard the player is in.
        /// </summary>
        public List<HomePetInfo> GetAllOwnedPetList()
        {
            return new List<HomePetInfo>(CurHomeInfo.m_mapPet.Values);
        }

        /// <summary>
        /// The name a pet of the courtyard has now.
        /// </summary>
        public string GetWantChangePetOldName(byte type)
        {
            HomePetInfo pet;
            return CurHomeInfo.m_mapPet.TryGetValue(type, out pet) ? pet.m_strName : "";
        }

        public void ChangeHomePetName(GameMsg_C2S_ChangeHomePetName msg)
        {
            ClientHandle.SendMsg(msg);
        }

        private void OnChangeHomePetNameRes(GameMsg_S2C_ChangeHomePetNameRes msg)
        {
            HomePetInfo pet;
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
            }
            else if (CurHomeInfo.m_mapPet.TryGetValue(msg.m_nType, out pet))
            {
                pet.m_strName = msg.m_strName;
            }
        }

        /// <summary>
        /// Shows a pet at a place of the courtyard (0 or 1); the answer goes to "ChangeHomePetShowRes".
        /// </summary>
        public void ChangeHomePetShow(byte pos, byte type)
        {
            GameMsg_C2S_ChangeHomePetShow msg = new GameMsg_C2S_ChangeHomePetShow();
            msg.m_nPos = pos;
            msg.m_nType = type;
            ClientHandle.SendMsg(msg);
        }

        private void OnChangeHomePetShowRes(GameMsg_S2C_ChangeHomePetShowRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
                return;
            }
            CurHomeInfo.m_mapShowPetType[msg.m_nPos] = msg.m_nType;
            Messenger<byte, uint>.Broadcast("ChangeHomePetShowRes", msg.m_nPos, msg.m_nType);
        }

        /// <summary>
        /// Shows a spirit at a place of the courtyard; the answer goes to "ChangeHomeSpriteShowRes".
        /// </summary>
        public void ChangeHomeSpriteShow(byte pos, uint spiritID)
        {
            GameMsg_C2S_ChangeHomeSpriteShow msg = new GameMsg_C2S_ChangeHomeSpriteShow();
            msg.m_nPos = pos;
            msg.m_nSpriteID = spiritID;
            ClientHandle.SendMsg(msg);
        }

        private void OnChangeHomeSpriteShowRes(GameMsg_S2C_ChangeHomeSpriteShowRes msg)
        {
            if (msg.m_nResult != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nResult.ToString());
                return;
            }
            CurHomeInfo.m_mapShowSpriteType[msg.m_nPos] = msg.m_nSpriteID;
            Messenger<byte, uint>.Broadcast("ChangeHomeSpriteShowRes", msg.m_nPos, msg.m_nSpriteID);
        }

        /// <summary>
        /// Asks these players to help with one of the courtyard owner's orders.
        /// </summary>
        public void RequestHelpSingleOrder(long orderID, uint roleID, List<uint> helpers)
        {
            GameMsg_C2S_HomeOrderHelp msg = new GameMsg_C2S_HomeOrderHelp();
            msg.m_nOrderID = orderID;
            msg.m_nRoleID = roleID;
            msg.m_listHelper.AddRange(helpers);
            ClientHandle.SendMsg_HomeOrderHelp(msg, (GameMsg_S2C_HomeOrderHelpRes r) =>
            {
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                }
            });
        }

        /// <summary>
        /// Buys more orders for this week; the week's count comes back with the answer.
        /// </summary>
        public void SendBuyOrderTimes(uint count)
        {
            GameMsg_C2S_HomeBuyOrderTimes msg = new GameMsg_C2S_HomeBuyOrderTimes();
            msg.m_nCount = count;
            ClientHandle.SendMsg_HomeBuyOrderTimes(msg, (GameMsg_S2C_HomeBuyOrderTimesRes r) =>
            {
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                    return;
                }
                CurHomeInfo.m_nWeekBuyOrders = r.m_nWeekBuyOrders;
            });
        }

        /// <summary>
        /// Sells warehouse items; the rewards for them go to the sell windows ("OnShowRewardItem").
        /// </summary>
        public void SendHomeSellItems(GameMsg_C2S_HomeSellItems msg)
        {
            ClientHandle.SendMsg_HomeSellItems(msg, (GameMsg_S2C_HomeSellItemsRes r) =>
            {
                if (r.m_nResult != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nResult.ToString());
                    return;
                }
                Messenger<List<RewardItemElem>>.Broadcast("OnShowRewardItem", r.m_listReward);
            });
        }

        /// <summary>
        /// Puts rewards in item order, one entry for each item and duration.
        /// </summary>
        public static void GetSortItemReward(ref List<RewardItemElem> list)
        {
            List<RewardItemElem> sorted = new List<RewardItemElem>();
            foreach (RewardItemElem item in list)
            {
                RewardItemElem same = sorted.Find(x => x.m_nItemID == item.m_nItemID && x.m_nMatune == item.m_nMatune);
                if (same != null)
                {
                    same.m_nCount += item.m_nCount;
                }
                else
                {
                    sorted.Add(new RewardItemElem { m_nItemID = item.m_nItemID, m_nCount = item.m_nCount, m_nMatune = item.m_nMatune });
                }
            }
            sorted.Sort((a, b) => a.m_nItemID.CompareTo(b.m_nItemID));
            list = sorted;
        }
    }
}
