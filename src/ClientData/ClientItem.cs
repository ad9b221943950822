/*
 * Keeps the client's copy of the player's bag and answers item queries for the UI. Server pushes
 * maintain three indexes: stacks by SingleID, total counts by ItemID and stack lists by ItemID.
 * OnNotifyItemSync fills them and OnNotifyItemUpdate deletes, replaces and adds stacks, then
 * broadcasts a Messenger event for each touched ItemID. Request methods (use, decompose, handbook
 * rewards, mall exchange, auto exchange) show a wait box and send a message; each reply handler
 * hides the box, shows any error code and broadcasts a result, and several read back the requested
 * ID from a field. The filter, sort, handbook and warehouse methods build fresh lists from the
 * same indexes, and a just-got list with NewGetEvent marks stacks the player has newly gained.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityGMClient;
using Common.Messenger;
using UnityGMClient.Network.Utility;
using static Common.AppInterface;
using Object = UnityEngine.Object;
namespace ClientData
{
    /// <summary>
    /// Bag state lives in this one singleton instance. Every reader (counts, filters, handbook red
    /// points, warehouse lists) depends on the three item dictionaries below agreeing with each
    /// other, so any new code that adds or removes stacks must update all three together.
    /// </summary>
    internal class ClientItem : CSingleton<ClientItem>, IClentDataProcesser
    {
        /// <summary>
        /// Messenger event names that this class broadcasts and other code listens on. Listeners
        /// must subscribe with the same constant, because some values carry a Str_ prefix and some
        /// do not, so the text of a value does not follow from its field name.
        /// </summary>
        public const string Str_ItemErrorHand = "ItemError_";
        public const string Str_OnSellItemResHandle = "OnSellItemRes";
        public const string Str_OnUseItemResHandle = "OnUseItemRes";
        public const string Str_OnOpenPackageResHandle = "Str_OnOpenPackageResHandle";
        public const string Str_OnResolveItemResHandle = "Str_OnResolveItemResHandle";
        public const string Str_OnRefreshStarStone = "OnRefreshStarStone";
        public const string Str_OnRefreshGoldStar = "OnRefreshGoldStar";
        public const string Str_OnRefreshGemStar = "OnRefreshGemStar";
        public const string Str_OnRefreshSpiritExchangeItem = "OnRefreshSpiritExchangeItem";
        public const string Str_OnRefreshDanceGroupCoin = "OnRefreshDanceGroupCoin";
        public const string Str_OnRefreshSpiritBall = "OnRefreshSpiritBall";
        public const string Str_OnRefreshWishSpriteCoin = "OnRefreshWishSpriteCoin";
        public const string Str_OnRefreshWishAngelCoin = "OnRefreshWishAngelCoin";
        public const string Str_OnRefreshSpriteHatchCoin = "OnRefreshSpriteHatchCoin";
        public const string Str_OnRefreshActGrabTreasureCoin = "OnRefreshActGrabTreasureCoin";
        public const string Str_OnRefreshActGrabLuckStarCoin = "OnRefreshActGrabLuckStarCoin";
        public const string Str_OnRefreshIdolCoin = "OnRefreshIdolCoin";
        public const string Str_OnRefreshLoveTreeCoin = "OnRefreshLoveTreeCoin";
        public const string Str_OnRefreshSakuraCoin = "Str_OnRefreshSakuraCoin";
        public const string Str_OnRefreshRainbowCoin = "Str_OnRefreshRainbowCoin";
        public const string Str_OnRefreshFamilyCoin = "Str_OnRefreshFamilyCoin";

        //#75277 冒险岛支持肉数量刷新
        public const string Str_OnRefreshFishMeat = "Str_OnRefreshFishMeat";
        public const string Str_OnGetFinishHandbookReward = "Str_OnGetFinishHandbookReward";
        public const string Str_HandBookActivityReward = "Str_HandBookActivityReward";
        //#90039【【应援】冰雪秀】 新APP配置
        public const string Str_HandBookMallExchangeReward = "Str_HandBookMallExchangeReward";
        public const string Str_HandBookAdditionalReward = "Str_HandBookAdditionalReward";   //领取手册附加奖励

        //package and house
        public const string Str_OnRefreshHomeItemInfo = "Str_OnRefreshHomeItemInfo";
        public const string Str_OnRefreshFurnitureItemInfo = "Str_OnRefreshFurnitureItemInfo";

        /// <summary>
        ///  //#25464 人鱼25周年活动新增技能 鱼肉是道具  不是代币 貌似可以直接复用 刷新 OnRefreshFishMeat
        /// </summary>
        public const string Str_OnRefreshSirenCoin = "Str_OnRefreshFishMeat";
        //#54238 在冒险岛活动中，当积分较多，无法一次性表达时，
        //会在自动分割成几份，放入背包，如果活动中，在领取奖励界面能显示具体积分的图标，体验会更好
        public const string Str_OnRefreshCrystalSource = "Str_OnRefreshCrystalSource";
        /// <summary>
        /// Set from the end time carried by the finished-handbook sync message. Nothing in this
        /// class compares it with the server time.
        /// </summary>
        public uint EndTime;
        public const string Str_OnRefreshRedGem = "Str_OnRefreshRedGem";
        public bool m_OpenResolveItem;
        public eBagGoodsSortType CurrentBagSortType { get; set; }

        /// <summary>
        /// Raised with true when a SingleID joins the just-got list and with false when one leaves
        /// it. It is raised only when membership actually changes, so adding or removing an ID
        /// twice raises it once.
        /// </summary>
        public event Action<bool> NewGetEvent;

        /// <summary>
        /// Handbook progress records that the lookup methods below search by m_nId. ClearData
        /// empties this list on a line switch.
        /// </summary>
        public List<Handbook> handbookList = new List<Handbook>();

        //当前登录角色已完成的图鉴ID
        public List<uint> FinishHandBookList = new List<uint>();
        //已领取的附加奖励图鉴ID
        public List<uint> HasGotAdditionalHandBookList = new List<uint>();
        //活动ID->活动奖励领取时间
        public Dictionary<byte, uint> ActivityIdRewardTimeDict = new Dictionary<byte, uint>();
        /// <summary>
        /// Registers the server push handlers and the line-switch listener. It should run once,
        /// before any item push arrives. Otherwise the first full bag sync is lost and every count
        /// reads as zero.
        /// </summary>
        public void RegisterMessage()
        {
            ClientHandle.RegPushMsg_Item_Sync(OnNotifyItemSync);
            ClientHandle.RegPushMsg_Item_OpenGiftRes(OnNotifyOpenGiftRes);
            ClientHandle.RegPushMsg_Item_Update(OnNotifyItemUpdate);
            ClientHandle.RegPushMsg_Item_SyncFinishHandBook(OnNotifySyncFinishHandBook);

            ClientHandle.RegPushMsg_Item_SyncDecomposeCode(SyncDecomposeCode);
            ClientHandle.RegPushMsg_Item_SyncGiftOpenLimit(SyncGiftOpenLimit);

            ClientHandle.RegPushMsg_Item_AutoExChangeItemRes(AutoExChangeItemRes);

            Messenger.AddListener("SwitchLineSuccess", ClearData);
        }

        /// <summary>
        /// Removes the SwitchLineSuccess listener that RegisterMessage added, so ClearData stops
        /// running on line switches.
        /// </summary>
        public void RemoveMessage()
        {
            Messenger.RemoveListener("SwitchLineSuccess", ClearData);
        }

        /// <summary>
        /// Index 1 maps each stack's SingleID to its stack. The rule the handlers keep is that, for
        /// every ItemID, index 2 holds the sum of the Count of the stacks here that share that
        /// ItemID, and index 3 holds those same stack objects.
        /// </summary>
        Dictionary<long, ClientItemData> m_dicAllItems = new Dictionary<long, ClientItemData>(); //用SingleID作为Key
        /// <summary>
        /// Index 2 holds the total count per ItemID. Example: stacks of ItemID 500 with counts 3
        /// and 2 give an entry of 5. A deletion that brings the total to 0 removes the entry, so
        /// readers treat a missing key as 0.
        /// </summary>
        Dictionary<uint, uint> m_dicItemsCount = new Dictionary<uint, uint>(); //用ItemID作为Key
        /// <summary>
        /// Index 3 holds the stacks per ItemID in insertion order. A deletion can leave an empty
        /// list here under a key, which is why readers such as GetItemByItemID check the list's
        /// Count as well as the key.
        /// </summary>
        Dictionary<uint, List<ClientItemData>> m_dicItemTypes = new Dictionary<uint, List<ClientItemData>>(); //用ItemID作为Key

        public List<uint> FirstShowNotHaveIDs = new List<uint>();

        /// <summary>
        /// Runs on SwitchLineSuccess. It empties the three bag indexes and the handbook list before
        /// the server resends the bag. The just-got lists, gift limit data and handbook finish
        /// lists are left as they are.
        /// </summary>
        public void ClearData()
        {
            m_dicAllItems.Clear();
            m_dicItemsCount.Clear();

            m_dicItemTypes.Clear();

            handbookList.Clear();
        }



        public void Update()
        {
        }

        /// <summary>
        /// Handles the full bag push. Each incoming element becomes a stack and is added to all
        /// three indexes. Nothing is cleared here first, so a repeat sync without ClearData adds
        /// its counts on top of the totals already stored.
        /// </summary>
        void OnNotifyItemSync(object param)
        {
            GameMsg_S2C_Item_Sync msg = param as GameMsg_S2C_Item_Sync;
            for (int i = 0, count = msg.m_listItems.Count; i < count; i++)
            {
                ClientItemData CurrentItemData = ClientItemData.CreateItem(msg.m_listItems[i]);

                // A repeated SingleID is logged and the stack already stored under it stays in
                // index 1. The lines after this one still add the repeated stack's count to index
                // 2 and append the stack to index 3.
                if (!this.m_dicAllItems.ContainsKey(CurrentItemData.SingleID))
                {
                    this.m_dicAllItems.Add(CurrentItemData.SingleID, CurrentItemData);
                }
                else
                {
                    Debug.LogError("ItemSync Error Same ItemSingleID: " + CurrentItemData.SingleID);
                }

                // Adds the stack's count to the running total for its ItemID. Example: stacks of 3
                // and 2 for ItemID 500 arriving in the same sync leave 5.
                if (this.m_dicItemsCount.ContainsKey(CurrentItemData.ItemID))
                {
                    this.m_dicItemsCount[CurrentItemData.ItemID] += CurrentItemData.Count;
                }
                else
                {
                    this.m_dicItemsCount[CurrentItemData.ItemID] = CurrentItemData.Count;
                }

                // The spirit windows are told that bag contents changed. This happens once per
                // synced stack, not once per message.
                CSingleton<ClientSpirit>.Singleton.SpiritEvent?.Invoke(false);
                // Creates the per-ItemID list on first sight, so the Add on the next statement
                // never sees a missing key.
                if (!this.m_dicItemTypes.ContainsKey(CurrentItemData.ItemID))
                {
                    this.m_dicItemTypes.Add(CurrentItemData.ItemID, new List<ClientItemData>());
                }
                this.m_dicItemTypes[CurrentItemData.ItemID].Add(CurrentItemData);
            }
        }

        void OnNotifyOpenGiftRes(object param)
        {
            GameMsg_S2C_Item_OpenGiftRes gameMsg_S2C_Item_OpenGiftRes = param as GameMsg_S2C_Item_OpenGiftRes;
            Messenger<List<RewardItemElem>>.Broadcast(Str_OnOpenPackageResHandle, gameMsg_S2C_Item_OpenGiftRes.m_listItems);
        }

        /// <summary>
        /// Records a SingleID the UI has displayed as new. RemoJustGetItemShowed later clears the
        /// new mark from every recorded ID in one pass.
        /// </summary>
        public void AddjustGetItemsShowed(long id)
        {
            if (!justGetItemsShowed.Contains(id))
            {
                justGetItemsShowed.Add(id);
            }
        }

        /// <summary>
        /// Removes each shown ID from the just-got list, raising NewGetEvent(false) for each one
        /// that was present, then forgets the shown IDs.
        /// </summary>
        public void RemoJustGetItemShowed()
        {
            foreach (long id in justGetItemsShowed)
            {
                RemoveJustGetItem(id);
            }
            justGetItemsShowed.Clear();
        }

        /// <summary>
        /// These two lists are filled while an update message is processed and read by the
        /// broadcast helpers that run afterwards. They are cleared at the start of each update, so
        /// they describe only the current message.
        /// </summary>
        private List<uint> listRefreshItemID = new List<uint>();
        private List<uint> listOnlyAddItemID = new List<uint>();
        private List<long> justGetItemsShowed = new List<long>();

        /// <summary>
        /// Handles an incremental bag change in three phases: deletions, then replacements and
        /// additions, then refresh broadcasts. The order matters, because the broadcast helpers
        /// read listRefreshItemID and listOnlyAddItemID as filled by the first two phases.
        /// </summary>
        void OnNotifyItemUpdate(object param)
        {
            listRefreshItemID.Clear();
            listOnlyAddItemID.Clear();
            GameMsg_S2C_Item_Update GameMsg_S2C_Item_Update = param as GameMsg_S2C_Item_Update;
            // Phase 1 handles deletions. SingleIDs that are not in index 1 are skipped. For known
            // ones, the stack leaves its type list, its ItemID is queued for a refresh broadcast,
            // and its count is taken off the ItemID total.
            for (int i = 0, length = GameMsg_S2C_Item_Update.m_setDelete.Count; i < length; i++)
            {
                if (this.m_dicAllItems.ContainsKey(GameMsg_S2C_Item_Update.m_setDelete[i]))
                {
                    if (this.m_dicItemTypes.ContainsKey(this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]].ItemID))
                    {
                        this.m_dicItemTypes[this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]].ItemID].Remove(this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]]);
                    }
                    listRefreshItemID.Add(this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]].ItemID);
                    this.m_dicItemsCount[this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]].ItemID] -=
                        this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]].Count;
                    // When the total reaches 0 the count entry is removed, so GetItemAllCount
                    // returns 0 through its missing-key path. Example: total 3, deleting the only
                    // stack of 3 gives 0 and removes the entry.
                    if (this.m_dicItemsCount[this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]].ItemID] == 0)
                    {
                        this.m_dicItemsCount.Remove(this.m_dicAllItems[GameMsg_S2C_Item_Update.m_setDelete[i]].ItemID);
                    }

                    // The stack is removed from index 1 only after every lookup above has read it
                    // through this key. Its SingleID also leaves the just-got list.
                    this.m_dicAllItems.Remove(GameMsg_S2C_Item_Update.m_setDelete[i]);
                    RemoveJustGetItem(GameMsg_S2C_Item_Update.m_setDelete[i]);
                }
            }

            // Phase 2 handles stacks that are new or changed. Every incoming stack queues its
            // ItemID for a refresh. The branch depends on whether its SingleID already exists.
            for (int i = 0, length = GameMsg_S2C_Item_Update.m_setUpdate.Count; i < length; i++)
            {
                uint oldCount = 0;
                ClientItemData newItem = ClientItemData.CreateItem(GameMsg_S2C_Item_Update.m_setUpdate[i]);
                listRefreshItemID.Add(newItem.ItemID);
                // The existing-stack path. It takes the old object out of the type list, decides
                // whether the player gained items, then takes the old count off the total so that
                // the common code below can add the new count.
                if (this.m_dicAllItems.ContainsKey(newItem.SingleID))
                {
                    if (this.m_dicItemTypes.ContainsKey(newItem.ItemID))
                    {
                        this.m_dicItemTypes[newItem.ItemID].Remove(this.m_dicAllItems[newItem.SingleID]);
                    }

                    // This LINQ query is deferred and runs in the foreach below, while index 1
                    // still holds the old object. It selects the stacks whose config item ID
                    // equals the new stack's and skips stacks that have no config.
                    var otherItem1 = from s in this.m_dicAllItems
                                     where s.Value.ConfigData != null && s.Value.ConfigData.f_ItemID == newItem.ConfigData.f_ItemID
                                     select s;
                    // Logs every stack in index 1 that has no config. Such stacks are invisible to
                    // the query above and do not count toward the compared total.
                    foreach (var item in from s in m_dicAllItems
                                         where s.Value.ConfigData == null
                                         select s.Key)
                    {
                        Debug.Log(item.ToString() + "该物品只有singleID没有内容");
                    }

                    // Builds what the ItemID total would be after this update: the other stacks'
                    // counts plus the new count for this SingleID. Example: stacks A=3 and B=2
                    // give a total of 5; updating A to 4 gives 2+4=6.
                    uint otherItemCount1 = 0;
                    foreach (KeyValuePair<long, ClientItemData> current in otherItem1)
                    {
                        if (current.Key != newItem.SingleID)
                        {
                            otherItemCount1 += current.Value.Count;
                        }
                        else
                        {
                            otherItemCount1 += newItem.Count;
                        }
                    }
                    // If the stored total is smaller than the rebuilt total, the player gained
                    // items. In the example, 5 < 6, so the ItemID is marked as added and the
                    // SingleID as just got. A drop, or an unchanged total, marks nothing.
                    if (this.m_dicItemsCount[newItem.ItemID] < otherItemCount1)
                    {
                        this.m_dicAllItems[newItem.SingleID].UpdateTime = newItem.m_UpdateTime;
                        listOnlyAddItemID.Add(newItem.ItemID);
                        AddJustGetItems(newItem.SingleID);
                    }
                    // Passes the stack's new count, not the ItemID total, to the courtyard
                    // furniture view.
                    AddFurniture(newItem.ItemID, (int)newItem.Count);
                    // Takes the old stack's count off the total before the common add below. In
                    // the example, 5-3=2, and adding 4 later gives 6.
                    this.m_dicItemsCount[newItem.ItemID] -= this.m_dicAllItems[newItem.SingleID].Count;
                }
                else
                {
                    // The new-stack path. The SingleID is always marked as just got here. The
                    // ItemID counts as an addition for the home broadcasts unless its warehouse
                    // config type is the plant-house type.
                    AddJustGetItems(newItem.SingleID);
                    AddFurniture(newItem.ItemID, (int)newItem.Count);
                    // The warehouse config is looked up by the element's m_nType rather than by
                    // the created stack's ItemID. A null config still counts as an addition.
                    Item_t_home_warehouse item_t_home_warehouse = Config_t_home_warehouse.Singleton.GetConfig(GameMsg_S2C_Item_Update.m_setUpdate[i].m_nType);
                    if (item_t_home_warehouse == null || item_t_home_warehouse.f_type != (uint)HomeItemType.HomePlantHouse)
                    {
                        listOnlyAddItemID.Add(newItem.ItemID);
                    }
                }
                // Recreates the count entry if it is missing, either for a first stack or because
                // Phase 1 removed it at 0, so the += on the next line never hits a missing key.
                if (!this.m_dicItemsCount.ContainsKey(newItem.ItemID))
                {
                    this.m_dicItemsCount[newItem.ItemID] = 0;
                }
                this.m_dicItemsCount[newItem.ItemID] += newItem.Count;
                // Replaces the old object under this SingleID, or adds the new one. Later lookups
                // by SingleID therefore see the new stack, and the old object is not in index 3
                // because it was removed earlier.
                this.m_dicAllItems[newItem.SingleID] = newItem;
                oldCount = this.m_dicItemsCount[newItem.ItemID] + newItem.Count;
                newItem.m_nAddCount = oldCount;

                // Adds the new stack to its type list, creating the list if Phase 1 or an earlier
                // sync never made one.
                if (!this.m_dicItemTypes.ContainsKey(newItem.ItemID))
                {
                    this.m_dicItemTypes[newItem.ItemID] = new List<ClientItemData>();
                }
                this.m_dicItemTypes[newItem.ItemID].Add(newItem);
            }
            // Phase 3 sends one refresh broadcast per queued ItemID. An ItemID that was both
            // deleted and updated in one message is broadcast twice.
            for (int i = 0, length = listRefreshItemID.Count; i < length; i++)
            {
                BroadcastRefreshItem(listRefreshItemID[i]);
            }

            // These helpers read listOnlyAddItemID, so they must stay after the loops above.
            BroadCastRefreshHomeItem();
            BroadCastRefreshFurnitureItem();
            CSingleton<ClientSpirit>.Singleton.SpiritEvent?.Invoke(false);
        }

        /// <summary>
        /// Updates the courtyard furniture total only while the player is inside their own
        /// courtyard room and the ItemID has a furniture config. In any other state the call does
        /// nothing.
        /// </summary>
        void AddFurniture(uint itemId, int count)//丢物品的时候，刷一次物件列表
        {
            if (CSingleton<ClientCourtyard>.Singleton.selfState == eCourtyardRoomState.SelfInRoom)
            {
                // The as-cast yields null when the current room is another room type, and the null
                // check then skips the update.
                var game = Common.AppInterface.RoomModule.GetRoom() as Room.CourtyardInternalRoom;
                if (game != null)
                {
                    if (Config_t_home_furniture.Singleton.GetFurnitureInfo(itemId) != null)
                    {
                        game.SetTotalFurniture(itemId, count);
                    }
                }

            }
        }

        public List<RewardItemElem> ListOfItemsThatCanBeConverted = new List<RewardItemElem>();
        /// <summary>
        /// Handles the server's list of items that can be auto-exchanged. It opens the bag's
        /// auto-exchange panel and gives it an action that, when run, sends the exchange request
        /// and shows the reward window for a successful reply.
        /// </summary>
        void AutoExChangeItemRes(object param)
        {
            GameMsg_S2C_Item_AutoExChangeItemRes opinfo = param as GameMsg_S2C_Item_AutoExChangeItemRes;
            if (opinfo == null) return;
            // A null ListItem in the message is stored as is. The action below then sends nothing,
            // because it checks for a null or empty list.
            ListOfItemsThatCanBeConverted = opinfo.ListItem;

            // The request is built now and holds the list object as it is at this moment. The
            // action checks the field when it runs, so a later reassignment of the field changes
            // the check but not what is sent.
            GameMsg_C2S_Item_Exchange newMsg = new GameMsg_C2S_Item_Exchange();
            newMsg.ListItem = ListOfItemsThatCanBeConverted;
            // Runs only when the panel invokes it. A reply that is not an exchange result is
            // dropped silently, a non-zero code shows its localized text, and only code 0 opens
            // the reward window with the returned items.
            Action act = () =>
            {
                if (ListOfItemsThatCanBeConverted != null && ListOfItemsThatCanBeConverted.Count > 0)
                {
                    UIMessageMgr.ShowMsgWait(true);
                    ClientHandle.SendMsg_Item_ExChange(newMsg, obj =>
                    {
                        UIMessageMgr.ShowMsgWait(false);
                        GameMsg_S2C_Item_ExchangeRes opItem = obj as GameMsg_S2C_Item_ExchangeRes;
                        if (opItem == null)
                        {
                            return;
                        }
                        if (opItem.m_nMsgCode != 0)
                        {
                            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(opItem.m_nMsgCode.ToString()), null, null);
                            return;
                        }
                        Modules.UI.UI_ItemRewardWnd.Create(opItem.ListItem);
                    });
                }
            };
            Modules.UI.UIManager.ShowUISync(Modules.UI.UIFlag.ui_bag, Modules.UI.UIFlag.ui_bag_AutoExChangeItem, Modules.UI.UIFlag.none, false, act);
        }
        //获取礼包开启数量
        public Dictionary<uint, uint> OpenCountGiftNumData
        {
            get
            {
                // Returns the live dictionary (item ID to number opened). SyncGiftOpenLimit
                // replaces it and OnUseItemResHandle adds to it, so callers see those changes
                // without asking again.
                return dicOpenCountGift;
            }
        }
        int saveOnlineTimePoint;
        //离线时间
        public int LeftOnlineTime
        {
            get
            {
                // Returns the difference between the stored server time and the point saved by the
                // setter. Example: a sync at time 1000 and a stored time of 1600 give 600. The
                // setter stores a time point, not an amount.
                return CSingleton<ClientPlayer>.Singleton.SavedServerTime - saveOnlineTimePoint;
            }
            set
            {
                saveOnlineTimePoint = value;
            }
        }
        /// <summary>
        /// Rebuilds the limited-gift state from the server: the time-limited gift records, the
        /// per-item open counts and the reference time point used by LeftOnlineTime.
        /// </summary>
        void SyncGiftOpenLimit(object param)
        {
            Debug.Log("SyncLimitGift~");
            dicLimitGift.Clear();
            dicOpenCountGift.Clear();
            // Saving the current server time as the point makes LeftOnlineTime read 0 right after
            // a sync and grow as the stored server time advances.
            LeftOnlineTime = CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            GameMsg_S2C_Item_SyncGiftOpenLimit GameMsg_S2C_Item_SyncGiftOpenLimit = param as GameMsg_S2C_Item_SyncGiftOpenLimit;
            // Each entry is decoded into a record that is keyed by its decoded singleID, not by
            // the message's ulong key.
            foreach (ulong key in GameMsg_S2C_Item_SyncGiftOpenLimit.m_mapGiftOpenLimit.Keys)
            {
                LimitTimeGiftData data = new LimitTimeGiftData();
                data.DoDecode(GameMsg_S2C_Item_SyncGiftOpenLimit.m_mapGiftOpenLimit[key]);
                dicLimitGift[data.singleID] = data;
            }
            // The field now refers to the message's own dictionary. The Clear above acted on the
            // previous object, and later edits from OnUseItemResHandle go into this one.
            dicOpenCountGift = GameMsg_S2C_Item_SyncGiftOpenLimit.m_mapGiftOpenNum;
        }
        //获取时限礼包数据
        public LimitTimeGiftData GetLimitTimeGiftData(long singleID)
        {
            // Returns the record for a time-limited gift stack, or null when the last sync did not
            // include that SingleID.
            if (dicLimitGift.ContainsKey(singleID))
            {
                return dicLimitGift[singleID];
            }
            else
                return null;
        }

        /// <summary>
        /// ItemIDs of warehouse items gained since this list was last emptied. GetWarehouseItem
        /// gives these a sort ID of 0, so they come first in the ascending sort. Nothing in this
        /// class removes entries from it.
        /// </summary>
        List<uint> homeRefreshList = new List<uint>();
        public List<uint> homeFurnitureList = new List<uint>();
        /// <summary>
        /// Returns the list object itself, not a copy, so callers can read and edit the shared
        /// list.
        /// </summary>
        public List<uint> HomeRefreshList
        {
            get { return homeRefreshList; }
        }
        //家园房间只是道具
        public List<uint> HomeFurnitureList
        {
            get { return homeFurnitureList; }
        }
        /// <summary>
        /// Adds every gained ItemID that has a warehouse config to homeRefreshList, skipping
        /// duplicates. It broadcasts whenever the list is non-empty, including when entries remain
        /// from earlier updates and nothing new was added.
        /// </summary>
        void BroadCastRefreshHomeItem()
        {
            for (int j = 0, count = listOnlyAddItemID.Count; j < count; j++)
            {
                if (Config_t_home_warehouse.Singleton.configDic.ContainsKey(listOnlyAddItemID[j]) && !homeRefreshList.Contains(listOnlyAddItemID[j]))
                {
                    homeRefreshList.Add(listOnlyAddItemID[j]);
                }
            }
            if (homeRefreshList.Count > 0)
            {
                Messenger.Broadcast(Str_OnRefreshHomeItemInfo);
            }
        }
        //家园房间也添加
        void BroadCastRefreshFurnitureItem()
        {
            // Does the same for ItemIDs with a furniture config, using homeFurnitureList and the
            // furniture refresh event.
            for (int j = 0, count = listOnlyAddItemID.Count; j < count; j++)
            {
                if (Config_t_home_furniture.Singleton.configDic.ContainsKey(listOnlyAddItemID[j]) && !homeFurnitureList.Contains(listOnlyAddItemID[j]))
                {
                    homeFurnitureList.Add(listOnlyAddItemID[j]);
                }
            }
            if (homeFurnitureList.Count > 0)
            {
                Messenger.Broadcast(Str_OnRefreshFurnitureItemInfo);
            }
        }
        /// <summary>
        /// Maps an ItemID to at most one refresh event. The IDs are looked up in the consume config
        /// in the order written, so if two consume types share an ID the earlier branch wins. IDs
        /// that match none of them go to ClientMaster.RefreshConsumeItem.
        /// </summary>
        void BroadcastRefreshItem(uint refreshId)
        {
            // Each test reads the config ID again at call time, so the mapping follows the loaded
            // config and not fixed numbers.
            if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.RedCrystal))
                Messenger.Broadcast(Str_OnRefreshStarStone);
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldStar))
                Messenger.Broadcast(Str_OnRefreshGoldStar);
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GemStar))//GemStar
                Messenger.Broadcast(Str_OnRefreshGemStar);
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldBell))
                Messenger.Broadcast(Str_OnRefreshSpiritExchangeItem);

            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GroupCoin))
                Messenger.Broadcast(Str_OnRefreshDanceGroupCoin);

            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SpriteBall))
                Messenger.Broadcast(Str_OnRefreshSpiritBall);
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.LoveTreeCoin))
                Messenger.Broadcast(Str_OnRefreshLoveTreeCoin);
            //#25268 樱花树活动 樱花代币
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SakuraCoin))
                Messenger.Broadcast(Str_OnRefreshSakuraCoin);
            //#23264【【企划】花神奇缘】美丽花神及00志庆活动相关
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.RainbowCoin))
                Messenger.Broadcast(Str_OnRefreshRainbowCoin);
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.IllustrationCion))
                Messenger.Broadcast("Str_OnRefreshIllustrationHandle");
            //#44874 家族大富翁
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Family))
                Messenger.Broadcast(Str_OnRefreshFamilyCoin);
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.IdolEnergy))
                Messenger.Broadcast("Str_OnRefreshIdolEnergyHandle");
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.FishMeat))
                Messenger.Broadcast("Str_OnRefreshFishMeat");
            else if (refreshId == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Courtyard))
                Messenger.Broadcast("OnRefreshCourtyard");
            else
                CSingleton<ClientMaster>.Singleton.RefreshConsumeItem(refreshId);
        }

        /// <summary>
        /// Returns the bag total for the ItemID that the consume config assigns to the type, giving
        /// the same result as GetItemAllCountByType.
        /// </summary>
        public uint GetItemNum(Config_t_consume.eConsumeItemType eConsumeItemType)
        {
            return GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(eConsumeItemType));
        }

        /// <summary>
        /// Replaces the finished handbook IDs, the claimed extra rewards and the activity reward
        /// times with the server's copies. The end time is taken from the same message.
        /// </summary>
        void OnNotifySyncFinishHandBook(object param)
        {
            FinishHandBookList.Clear();
            ActivityIdRewardTimeDict.Clear();
            HasGotAdditionalHandBookList.Clear();

            GameMsg_S2C_Item_SyncFinishHandbook gameMsg_S2C_Item_SyncFinishHandbook =
                  param as GameMsg_S2C_Item_SyncFinishHandbook;
            for (int j = 0, count = gameMsg_S2C_Item_SyncFinishHandbook.m_HandbookIdList.Count; j < count; j++)
            {
                FinishHandBookList.Add(gameMsg_S2C_Item_SyncFinishHandbook.m_HandbookIdList[j]);
            }
            //#24897 已完成的额外奖励数据
            for (int j = 0, count = gameMsg_S2C_Item_SyncFinishHandbook.m_GotAdditionalList.Count; j < count; j++)
            {
                HasGotAdditionalHandBookList.Add(gameMsg_S2C_Item_SyncFinishHandbook.m_GotAdditionalList[j]);
            }

            //#24897 活动id->活动奖励领取时间
            foreach (KeyValuePair<byte, uint> kvp in gameMsg_S2C_Item_SyncFinishHandbook.m_ActivityIdRewardTimeDict)
            {
                // The keys come from a dictionary and this one was just cleared, so Add cannot
                // meet a duplicate key.
                ActivityIdRewardTimeDict.Add(kvp.Key, kvp.Value);
            }

            EndTime = gameMsg_S2C_Item_SyncFinishHandbook.m_nEndTime;
        }
        //领取图鉴奖励
        uint currentHandBookID;
        /// <summary>
        /// Only one request should be in flight at a time. The reply reads currentHandBookID, so it
        /// reports whichever ID was sent last.
        /// </summary>
        public void GetFinishHandbookReward(uint handBookID)
        {
            currentHandBookID = handBookID;
            UIMessageMgr.ShowMsgWait(true);
            GameMsg_C2S_Item_GetFinishHandbookReward msg = new GameMsg_C2S_Item_GetFinishHandbookReward();
            msg.m_nHandbookID = handBookID;
            ClientHandle.SendMsg_Item_GetFinishHandbookReward(msg, GetFinishHandbookRewardRes);
        }
        /// <summary>
        /// Hides the wait box first, so it closes on both failure and success. On success the ID is
        /// added to the finished list at most once and the claimed ID is broadcast.
        /// </summary>
        void GetFinishHandbookRewardRes(object obj)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Item_GetFinishHandbookRewardRes msg = obj as GameMsg_S2C_Item_GetFinishHandbookRewardRes;
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
                return;
            }
            if (!FinishHandBookList.Contains(currentHandBookID))
            {
                FinishHandBookList.Add(currentHandBookID);
            }
            Messenger<uint>.Broadcast(Str_OnGetFinishHandbookReward, currentHandBookID);
        }

        #region 3.0.2 图鉴额外奖励

        /// <summary>
        /// Requests a handbook's extra reward. As with the main reward, the ID is kept in a field
        /// for the reply handler to read.
        /// </summary>
        public void GetHandbookAdditional(uint handBookID)
        {
            currentAdditionalHandBookID = handBookID;
            UIMessageMgr.ShowMsgWait(true);
            GameMsg_C2S_Item_GetHandBookAdditional msg = new GameMsg_C2S_Item_GetHandBookAdditional();
            msg.m_nHandBookID = handBookID;
            ClientHandle.SendMsg_Item_GetHandBookAdditional(msg, GetHandbookAdditionalRes);
        }
        uint currentAdditionalHandBookID;
        /// <summary>
        /// On code 0, records the handbook as having its extra reward claimed, without adding
        /// duplicates, and broadcasts an event with no arguments. A non-zero code only shows the
        /// localized error.
        /// </summary>
        void GetHandbookAdditionalRes(object obj)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Item_GetHandBookAdditionalRes msg = obj as GameMsg_S2C_Item_GetHandBookAdditionalRes;
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
                return;
            }
            if (!HasGotAdditionalHandBookList.Contains(currentAdditionalHandBookID))
            {
                HasGotAdditionalHandBookList.Add(currentAdditionalHandBookID);
            }
            Messenger.Broadcast(Str_HandBookAdditionalReward);
        }

        #endregion

        #region 3.0.2 图鉴活动奖励

        #region 协议

        /// <summary>
        /// Requests an activity reward. The activity ID travels as a uint here but is stored as a
        /// byte key when the reply arrives.
        /// </summary>
        public void GetHandBookActivityReward(uint activityId)
        {
            UIMessageMgr.ShowMsgWait(true);
            currentActivityId = activityId;
            GameMsg_C2S_Item_GetHandBookActivityReward msg = new GameMsg_C2S_Item_GetHandBookActivityReward();
            msg.m_nHandBookActivityId = activityId;
            ClientHandle.SendMsg_Item_GetHandBookActivityReward(msg, HandBookActivityRewardRes);
        }

        uint currentActivityId;
        void HandBookActivityRewardRes(object obj)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Item_GetHandBookActivityRewardRes msg = obj as GameMsg_S2C_Item_GetHandBookActivityRewardRes;

            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
                return;
            }

            // Convert.ToByte throws OverflowException for values above 255, so activity IDs must
            // fit in a byte.
            byte activityId = Convert.ToByte(currentActivityId);
            if (!ActivityIdRewardTimeDict.ContainsKey(activityId))
            {
                // Marks the activity as claimed by storing 1 when no time is recorded for it. An
                // existing time stays unchanged until the next handbook sync replaces the whole
                // dictionary.
                ActivityIdRewardTimeDict[activityId] = 1;
            }

            Messenger<uint>.Broadcast(Str_HandBookActivityReward, currentActivityId);
        }
        #endregion
        #endregion

        #region HandBookMallExchangeReward 图鉴商城兑换
        /// <summary>
        /// Sends a handbook mall exchange. The exchange ID and count are kept in fields so that the
        /// success broadcast can report them.
        /// </summary>
        public void HandBookMallExchange(uint exchangeId, ushort count)
        {
            currentExchangeID = exchangeId;
            currentExcngeCount = count;
            UIMessageMgr.ShowMsgWait(true);
            GameMsg_C2S_Item_HandBookMallExchange msg = new GameMsg_C2S_Item_HandBookMallExchange();
            msg.m_nExchangeId = exchangeId;
            msg.m_nCount = count;
            ClientHandle.SendMsg_Item_HandBookMallExchange(msg, handBookMallExchangeRes);
        }
        uint currentExchangeID;
        ushort currentExcngeCount;

        /// <summary>
        /// On code 0, broadcasts the exchange ID and count stored when the request was sent. The
        /// bag itself changes only through the separate item update push.
        /// </summary>
        void handBookMallExchangeRes(object obj)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Item_HandBookMallExchangeRes msg = obj as GameMsg_S2C_Item_HandBookMallExchangeRes;
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msg.m_nMsgCode.ToString()), null);
                return;
            }
            Messenger<uint, ushort>.Broadcast(Str_HandBookMallExchangeReward, currentExchangeID, currentExcngeCount);
        }
        #endregion

        /// <summary>
        /// Returns the stack for a SingleID, or null when it is not in the bag.
        /// </summary>
        public ClientItemData GetItemBySingleID(long singleID)
        {
            if (this.m_dicAllItems.ContainsKey(singleID))
            {
                return this.m_dicAllItems[singleID];
            }
            return null;
        }

        public void SellItem(uint itemID, uint count)
        {
        }

        /// <summary>
        /// Returns true for three fixed item IDs and false for any other ID.
        /// </summary>
        public bool IsPtItem(uint itemID)
        {
            if (itemID == 1017 || itemID == 1018 ||
                itemID == 1019)
                return true;
            else
                return false;
        }

        public uint CurrentUseItemID { get; set; }

        /// <summary>
        /// UseItem takes its count as a byte, so this cap of 99 lies within the byte range of 0 to
        /// 255.
        /// </summary>
        public const byte MAXUSECOUNT = 99;

        /// <summary>The one instance, as the spirit windows name it.</summary>
        public static ClientItem Instance
        {
            get { return Singleton; }
        }

        /// <summary>
        /// The baby bag's names for a use request's two bytes: one item from the bag (the count),
        /// with no option.
        /// </summary>
        public enum eUseItemPos : byte
        {
            ePos_BagItem = 1,
        }

        public enum eUseItemType : byte
        {
            eType_Normal = 0,
        }

        /// <summary>
        /// 等级限制礼包
        /// </summary>
        uint willOpenGiftID = 0;
        uint willOpenGiftNum = 0;
        /// <summary>
        /// Uses one stack. The ItemID and count are remembered so that the reply can add them to
        /// the gift open count. The stack must be in the bag, because its ItemID is read through
        /// GetItemBySingleID.
        /// </summary>
        public void UseItem(long singleID, byte count, byte m_nOptional = 0)
        {
            UIMessageMgr.ShowMsgWait(true);
            GameMsg_C2S_Item_Use msg = new GameMsg_C2S_Item_Use();
            Dictionary<long, byte> dicSingleIDWithCount = new Dictionary<long, byte>();
            dicSingleIDWithCount.Add(singleID, count);
            msg.m_mapUseItem = dicSingleIDWithCount;
            msg.m_nOptional = m_nOptional;
            // Only this overload sets willOpenGiftID. The map overload leaves it at 0, which the
            // reply handler resets after each reply, so replies to map requests add nothing to the
            // open counts.
            willOpenGiftID = this.GetItemBySingleID(singleID).ItemID;
            willOpenGiftNum = count;
            ClientHandle.SendMsg_Item_Use(msg, OnUseItemResHandle);
        }

        /// <summary>
        /// Uses several stacks in one request, with the map going from SingleID to count.
        /// </summary>
        public void UseItem(Dictionary<long, byte> map, byte m_nOptional = 0)
        {
            UIMessageMgr.ShowMsgWait(true);
            GameMsg_C2S_Item_Use msg = new GameMsg_C2S_Item_Use();
            msg.m_mapUseItem = map;
            msg.m_nOptional = m_nOptional;
            ClientHandle.SendMsg_Item_Use(msg, OnUseItemResHandle);
        }

        /// <summary>
        /// Shows the localized error for a non-zero code, updates the open count for a pending
        /// single-stack use, then broadcasts true only for code 0.
        /// </summary>
        void OnUseItemResHandle(object param)
        {
            UIMessageMgr.ShowMsgWait(false);
            GameMsg_S2C_Item_UseRes opinfo = param as GameMsg_S2C_Item_UseRes;
            if (opinfo.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(opinfo.m_nMsgCode.ToString()), null);
            }

            // Example: a stored count of 2 for a gift, and a use of 3, leave 5. A missing key
            // starts at 0 first.
            if (willOpenGiftID != 0)
            {
                if (!dicOpenCountGift.ContainsKey(willOpenGiftID))
                {
                    dicOpenCountGift[willOpenGiftID] = 0;
                }
                dicOpenCountGift[willOpenGiftID] += willOpenGiftNum;
            }
            // Clearing the pending ID makes sure that the next reply does not count the same use
            // again.
            willOpenGiftID = 0;
            Messenger<bool>.Broadcast(Str_OnUseItemResHandle, opinfo.m_nMsgCode == 0);

        }

        /// <summary>
        /// 分解
        /// </summary>
        /// <param name="m_map"></param>
        /// <param name="strCode"></param>
        public void ResolveItem(Dictionary<long, byte> m_map, string strCode)
        {
            // Sends a decompose request for the map of SingleID to count, together with the
            // decompose code. The reply is broadcast as a success flag on
            // Str_OnResolveItemResHandle.
            UIMessageMgr.ShowMsgWait(true);
            GameMsg_C2S_Item_Decompose resolveData = new GameMsg_C2S_Item_Decompose();
            resolveData.m_mapItems = m_map;
            resolveData.m_strCode = strCode;
            ClientHandle.SendMsg_Item_Decompose(resolveData, OnResolveItemResHandle);
        }

        /// <summary>
        /// Unlike the other handlers, this one reads the reply before hiding the wait box. The
        /// error box and the broadcast follow the same pattern.
        /// </summary>
        void OnResolveItemResHandle(object param)
        {
            GameMsg_S2C_Item_DecomposeRes opinfo = param as GameMsg_S2C_Item_DecomposeRes;
            UIMessageMgr.ShowMsgWait(false);
            if (opinfo.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(opinfo.m_nMsgCode.ToString()), null);
            }
            Messenger<bool>.Broadcast(Str_OnResolveItemResHandle, opinfo.m_nMsgCode == 0);
        }


        /// <summary>
        /// Stores the server's current decompose code in PlayerPrefs through the ResolvePwd
        /// property.
        /// </summary>
        public void SyncDecomposeCode(object param)
        {
            MSG_S2C_Item_SyncDecomposeCode msg = param as MSG_S2C_Item_SyncDecomposeCode;
            CSingleton<ClientItem>.Singleton.ResolvePwd = msg.m_strCurCode;
        }

        /// <summary>
        /// Asks the server to change the decompose code. On code 0 the new code from the reply is
        /// stored locally and the optional callback runs. Any other code shows its localized
        /// message and leaves the stored code unchanged.
        /// </summary>
        public void DecomposeCode(string oldCode, string newCode, Action action)
        {
            UIMessageMgr.ShowMsgWait(true);
            MSG_C2S_Item_DecomposeCode msg = new MSG_C2S_Item_DecomposeCode();
            msg.m_strOldCode = oldCode;
            msg.m_strNewCode = newCode;
            ClientHandle.SendMsg_Item_DecomposeCode(msg, res =>
            {
                UIMessageMgr.ShowMsgWait(false);
                var reply = res as MSG_S2C_Item_DecomposeCodeRes;
                if (reply.m_nMsgCode == 0)
                {
                    CSingleton<ClientItem>.Singleton.ResolvePwd = reply.m_strNewCode;
                    if (action != null) action();
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(reply.m_nMsgCode.ToString()), null);
                }
            });
        }

        /// <summary>
        /// Backed by PlayerPrefs under a fixed key, so the value persists on the device across
        /// sessions and is not part of the bag state that ClearData resets.
        /// </summary>
        public string ResolvePwd
        {
            get
            {
                return PlayerPrefs.GetString("ResolvePwd");
            }
            set
            {
                PlayerPrefs.SetString("ResolvePwd", value);
            }
        }
        /// <summary>
        /// True only when the key exists and its stored value is neither null nor empty.
        /// </summary>
        public bool HasResolvePwd
        {
            get
            {
                if (PlayerPrefs.HasKey("ResolvePwd") && !String.IsNullOrEmpty(ResolvePwd))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Splits stacks into body clothing (the nine slot types tested below) and everything else.
        /// Both outputs are created if null and emptied even when inData is null. Null entries are
        /// dropped.
        /// </summary>
        public void SplitClothList(List<ClientItemData> inData, ref List<ClientItemData> outCloth, ref List<ClientItemData> outJewelry)
        {
            if (outCloth == null) outCloth = new List<ClientItemData>();
            if (outJewelry == null) outJewelry = new List<ClientItemData>();
            outCloth.Clear();
            outJewelry.Clear();
            if (inData == null) return;
            for (int i = 0, count = inData.Count; i < count; ++i)
            {
                if (inData[i] != null)
                {
                    // Any stack that fails all nine tests goes to outJewelry, including
                    // non-clothing items.
                    if (inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.All)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.AllBody)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Coat)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Hair)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Pants)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.UpBody)
                         || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Gloves)
                         || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Face))
                    {
                        outCloth.Add(inData[i]);
                    }
                    else
                    {
                        outJewelry.Add(inData[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the same nine body slot types as SplitClothList plus Skin. Other stacks are
        /// discarded because there is no second output list.
        /// </summary>
        public void IdolCombinationSplitClothList(List<ClientItemData> inData, ref List<ClientItemData> outCloth)
        {
            if (outCloth == null) outCloth = new List<ClientItemData>();
            outCloth.Clear();
            if (inData == null) return;
            for (int i = 0, count = inData.Count; i < count; ++i)
            {
                if (inData[i] != null)
                {
                    if (inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.All)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.AllBody)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Coat)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Hair)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Pants)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes)
                        || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.UpBody)
                         || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Gloves)
                         || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Face)
                         || inData[i].IsCloth3rdType_ByType(ItemCloth_3rdType.Skin))
                    {
                        outCloth.Add(inData[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Add 3.1 礼包领取界面 是否应出现性别衣服装备搭配
        /// </summary>
        public bool IsClothByCharacter(ItemCloth_3rdType type)
        {
            // Returns true for the same nine body slot types that SplitClothList treats as
            // clothing. Skin and every other type return false.
            switch (type)
            {
                case ItemCloth_3rdType.All:
                case ItemCloth_3rdType.AllBody:
                case ItemCloth_3rdType.Coat:
                case ItemCloth_3rdType.Face:
                case ItemCloth_3rdType.Gloves:
                case ItemCloth_3rdType.Hair:
                case ItemCloth_3rdType.Pants:
                case ItemCloth_3rdType.Shoes:
                case ItemCloth_3rdType.UpBody:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 得到ICON 与 标签
        /// </summary>
        public string GetItemIconName(Item_t_item item)
        {
            // Falls back to a default icon name when the config has no icon set.
            if (string.IsNullOrEmpty(item.f_IconName))
            {
                return "0_default";
            }
            else
            {
                return item.f_IconName;
            }
        }
        public string GetItemTagName(Item_t_item item)
        {
            // Returns null for any label value other than 1, 2 or 3, so callers should handle a
            // missing tag.
            string strTag = null;
            if (item.f_LabelType == 1) // 标签配置（1=绝版，2=稀有，3=典藏）
            {
                strTag = Localization.Get("绝版");
            }
            else if (item.f_LabelType == 2)
            {
                strTag = Localization.Get("稀有");
            }
            else if (item.f_LabelType == 3)
            {
                strTag = Localization.Get("典藏");
            }
            return strTag;
        }

        /// <summary>
        /// Returns the total across all stacks of an ItemID, or 0 when no entry exists, for example
        /// after its last stack was deleted.
        /// </summary>
        public uint GetItemAllCount(uint itemID)
        {
            if (this.m_dicItemsCount.ContainsKey(itemID))
            {
                return this.m_dicItemsCount[itemID];
            }
            return 0;
        }

        /// <summary>
        /// 得到道具数量
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public uint GetItemAllCountByType(Config_t_consume.eConsumeItemType type)
        {
            // Resolves the consume type to its config ItemID and returns that ItemID's bag total.
            return GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(type));
        }


        /// <summary>
        /// Finds the stack list whose key equals the long ID by scanning every entry rather than
        /// doing a direct lookup. It returns the stored list itself, so changing it changes index
        /// 3.
        /// </summary>
        public List<ClientItemData> GetItemInfoByItemID(long itemID)
        {
            var items = m_dicItemTypes
                    .Where(s => s.Key == itemID)
                    .Select(s => s.Value);
            // An absent ID gives a new empty list, so callers can loop over the result without a
            // null check.
            if (items.ToList().Count == 0) return new List<ClientItemData>();
            return items.ToList()[0];
        }

        /// <summary>
        /// Adds up only the stacks not currently equipped. Example: stacks of 3 (equipped) and 2
        /// give 2.
        /// </summary>
        public uint GetUnEquipedItemAllCount(uint itemID)
        {
            uint res = 0;
            if (this.m_dicItemTypes.ContainsKey(itemID))
            {
                for (int i = 0; i < this.m_dicItemTypes[itemID].Count; i++)
                {
                    if (!this.m_dicItemTypes[itemID][i].IsEquiped)
                    {
                        res += this.m_dicItemTypes[itemID][i].Count;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the first stack in insertion order, or null when the ItemID is absent or its
        /// list is empty.
        /// </summary>
        public ClientItemData GetItemByItemID(uint itemID)
        {
            if (this.m_dicItemTypes.ContainsKey(itemID))
            {
                if (this.m_dicItemTypes[itemID].Count > 0)
                {
                    return this.m_dicItemTypes[itemID][0];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first count stacks of this ItemID, or null when the ItemID is absent, it has
        /// fewer than count stacks or its total count is below count.
        /// </summary>
        public List<ClientItemData> GetItemByItemID(uint itemID, int count)
        {
            if (this.m_dicItemTypes.ContainsKey(itemID))
            {
                // Both the total and the number of stacks must reach count. Example: two stacks
                // with counts 5 and 4 and count=3 fail the stack check and return null. count=2
                // returns both stacks.
                if (this.m_dicItemTypes[itemID].Count > 0 && count <= GetItemAllCount(itemID) && count <= this.m_dicItemTypes[itemID].Count)
                {
                    List<ClientItemData> items = new List<ClientItemData>();
                    for (int i = 0; i < count; i++)
                    {
                        items.Add(this.m_dicItemTypes[itemID][i]);
                    }
                    return items;
                }
            }
            return null;
        }
        /// <summary>
        /// Finds stacks by name. A group matches when its first stack's config name contains the
        /// text (an ordinal, case-sensitive substring test), and then every stack of that group is
        /// returned.
        /// </summary>
        public List<ClientItemData> GetItemByItemID(string name)
        {
            var items = from s in m_dicItemTypes.ToList()
                        where s.Value.Count > 0
                        where s.Value[0].ConfigData.f_Name.Contains(name)
                        select s;

            List<ClientItemData> res = new List<ClientItemData>();
            foreach (KeyValuePair<uint, List<ClientItemData>> current in items)
            {
                res.AddRange(current.Value);
            }
            return res;
        }



        /// <summary>
        /// Returns the first stack with MatureTimestamp 0 (treated here as no expiry). If there is
        /// none, it returns the stack with the latest timestamp. The result is null when the ItemID
        /// is absent.
        /// </summary>
        public ClientItemData GetItemByLongestTime(uint itemID)
        {
            ClientItemData destItem = null;
            if (this.m_dicItemTypes.ContainsKey(itemID))
            {
                for (int i = 0; i < this.m_dicItemTypes[itemID].Count; i++)
                {
                    if (this.m_dicItemTypes[itemID][i].MatureTimestamp == 0)
                    {
                        return this.m_dicItemTypes[itemID][i];
                    }

                    // Example: stacks with timestamps 100 and 300 and none at 0 give the 300
                    // stack.
                    if (destItem == null || this.m_dicItemTypes[itemID][i].MatureTimestamp > destItem.MatureTimestamp)
                    {
                        destItem = this.m_dicItemTypes[itemID][i];
                    }
                }
            }
            return destItem;
        }

        /// <summary>
        /// True only when the timestamp is positive and the stored server time has reached it. Zero
        /// or negative timestamps are never overdue.
        /// </summary>
        public bool IsTimeOverdue(int matureTimestamp)
        {
            bool valid = false;

            if (matureTimestamp > 0 && CSingleton<ClientPlayer>.Singleton.SavedServerTime >= matureTimestamp)
            {
                valid = true;

            }
            return valid;
        }

        /// <summary>
        /// Builds the magic bag list for one main filter. A stack must be equipment and valid, then
        /// match the branch for the filter. All takes bag clothing or bag jewellery, and AllBody
        /// tests for the All cloth type.
        /// </summary>
        public List<ClientItemData> GetFilteredMagicBagOfAll(ItemMagicBagFilter_Main type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            // Each call walks every stack and returns a new list. Stacks of the same ItemID appear
            // as separate entries.
            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemMagicBagFilter_Main.All && (item.IsClothByBag() || item.IsJewelryByBag()))
                        {
                            flag = true;
                        }
                        else if (type == ItemMagicBagFilter_Main.Hair && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Hair))
                        {
                            flag = true;
                        }
                        else if (type == ItemMagicBagFilter_Main.Coat && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Coat))
                        {
                            flag = true;
                        }
                        else if (type == ItemMagicBagFilter_Main.Pants && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Pants))
                        {
                            flag = true;
                        }
                        else if (type == ItemMagicBagFilter_Main.AllBody && item.IsCloth3rdType_ByType(ItemCloth_3rdType.All))
                        {
                            flag = true;
                        }
                        else if (type == ItemMagicBagFilter_Main.Shoes && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes))
                        {
                            flag = true;
                        }
                        else if (type == ItemMagicBagFilter_Main.Jewelry && item.IsJewelryByBag())
                        {
                            flag = true;
                        }
                        else if (type == ItemMagicBagFilter_Main.Vehicle && item.IsVehicle())
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns an empty list unless type is Hair, and in that case returns the valid hair
        /// equipment. The Coat, Pants, AllBody and Shoes methods below follow the same pattern.
        /// </summary>
        public List<ClientItemData> GetFilteredMagicBagOfHair(ItemMagicBagFilter_Main type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemMagicBagFilter_Main.Hair && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Hair))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }

            return list;
        }

        public List<ClientItemData> GetFilteredMagicBagOfCoat(ItemMagicBagFilter_Main type)
        {
            List<ClientItemData> list = new List<ClientItemData>();
            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemMagicBagFilter_Main.Coat && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Coat))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }

        public List<ClientItemData> GetFilteredMagicBagOfPants(ItemMagicBagFilter_Main type)
        {
            List<ClientItemData> list = new List<ClientItemData>();
            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemMagicBagFilter_Main.Pants && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Pants))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }

        public List<ClientItemData> GetFilteredMagicBagOfAllBody(ItemMagicBagFilter_Main type)
        {
            List<ClientItemData> list = new List<ClientItemData>();
            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        // For this method the AllBody filter matches the All cloth type, the same
                        // way as in GetFilteredMagicBagOfAll.
                        if (type == ItemMagicBagFilter_Main.AllBody && item.IsCloth3rdType_ByType(ItemCloth_3rdType.All))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }

        public List<ClientItemData> GetFilteredMagicBagOfShoes(ItemMagicBagFilter_Main type)
        {
            List<ClientItemData> list = new List<ClientItemData>();
            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemMagicBagFilter_Main.Shoes && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// The main bag jewellery list for the magic bag. All selects bag jewellery, and the
        /// branches below test head, body and back slot types.
        /// </summary>
        public List<ClientItemData> GetFilteredMagicBagOfJewelry(ItemBagFilter_Jewelry type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemBagFilter_Jewelry.All && item.IsJewelryByBag())
                        {
                            flag = true;
                        }
                        // 头部装备 
                        else if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Top)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftShoulder)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightShoulder)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Necklace)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Finish)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Face)
                            )
                        {
                            flag = true;
                        }
                        //身体装备
                        else if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftBangle)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightBangle)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_LeftHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_RightHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Gloves)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Leglet)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Skin))
                        {
                            flag = true;
                        }
                        //背后翅膀
                        else if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Wing))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the valid vehicle equipment only when type is Vehicle. Any other filter gives an
        /// empty list.
        /// </summary>
        public List<ClientItemData> GetFilteredMagicBagOfVehicle(ItemBagFilter_Jewelry type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemBagFilter_Jewelry.Vehicle
                            && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Vehicle))
                        {
                            flag = true;
                        }

                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }


        /// <summary>
        /// The main clothing bag. All uses the bag's own clothing test, and each slot filter tests
        /// specific third-level cloth types.
        /// </summary>
        public List<ClientItemData> GetFilteredBagOfClothing(ItemBagFilter_Clothing type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemBagFilter_Clothing.All && item.IsClothByBag())
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Clothing.Hair && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Hair))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Clothing.Coat && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Coat))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Clothing.Pants && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Pants))
                        {
                            flag = true;
                        }
                        else if ((type == ItemBagFilter_Clothing.AllBody) && (item.IsCloth3rdType_ByType(ItemCloth_3rdType.AllBody) || item.IsCloth3rdType_ByType(ItemCloth_3rdType.UpBody) || item.IsCloth3rdType_ByType(ItemCloth_3rdType.All)))
                        {
                            // AllBody groups three cloth types: AllBody, UpBody and All.
                            flag = true;
                        }
                        else if ((type == ItemBagFilter_Clothing.Shoes) && (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes) || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Socks)))
                        {
                            // The Shoes filter also shows socks.
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Jewellery tab filters. Tail is listed under both Body and Back, so a tail appears on
        /// either tab.
        /// </summary>
        public List<ClientItemData> GetFilteredBagOfJewelry(ItemBagFilter_Jewelry type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemBagFilter_Jewelry.All && item.IsJewelryByBag())
                        {
                            flag = true;
                        }
                        // 头部装备 
                        else if (type == ItemBagFilter_Jewelry.Top && (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Top)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftShoulder)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightShoulder)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Necklace)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Finish)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Face)
                            ))
                        {
                            flag = true;
                        }
                        //身体装备
                        else if (type == ItemBagFilter_Jewelry.Body && (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftBangle)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightBangle)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.RightHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_LeftHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_RightHand)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Gloves)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Leglet)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Skin)))
                        {
                            flag = true;
                        }
                        //背后翅膀
                        else if (type == ItemBagFilter_Jewelry.Back && (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                            || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Wing)))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Jewelry.Vehicle
                            && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Vehicle))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// The props bag. A stack must be expendable, valid and not hidden, and it must match the
        /// sub-type branch for the filter. Baby travel and baby native items are then removed
        /// whatever the filter.
        /// </summary>
        public List<ClientItemData> GetFilteredBagOfItem(ItemBagFilter_Props type)
        {
            List<ClientItemData> list = new List<ClientItemData>();
            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsExpandable())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        // Hidden expendables leave the loop at this point, so even the All filter
                        // leaves them out.
                        if (item.IsHideExpandable())
                        {
                            continue;
                        }

                        if (type == ItemBagFilter_Props.All)
                        {
                            flag = true;
                        }
                        //礼包
                        else if (type == ItemBagFilter_Props.GiftBag && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Packet)
                                                                     || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyGift)))
                        {
                            flag = true;
                        }
                        //材料
                        else if (type == ItemBagFilter_Props.Materials && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Material)))
                        {
                            flag = true;
                        }
                        //Sprite
                        else if (type == ItemBagFilter_Props.Sprite && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritExp)
                            || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritFood)
                            || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritChip)))
                        {
                            flag = true;
                        }
                        //社交道具
                        else if (type == ItemBagFilter_Props.Social && (
                            item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Social)
                                || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Present)
                            ))
                        {
                            flag = true;
                        }
                        //其它道具
                        else if (type == ItemBagFilter_Props.Other && (
                            item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyCommon)
                                || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyOther)
                                || item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Other)
                                ))
                        {
                            flag = true;
                        }
                        // These two checks run after the filter branches and override them, so
                        // baby items appear only through the baby bag methods.
                        if (item.IsBabyTravelByBag())
                        {
                            flag = false;
                        }
                        if (item.IsBabyNativeByBag())
                        {
                            flag = false;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }
        /// <summary>
        /// The baby bag. Only baby travel or baby native expendables pass, and then the filter
        /// selects by baby sub-type.
        /// </summary>
        public List<ClientItemData> GetFilteredBabyBagOfItem(ItemBagFilter_Props type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsExpandable())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (item.IsBabyTravelByBag() || item.IsBabyNativeByBag())
                        {
                            if (type == ItemBagFilter_Props.All)
                            {
                                flag = true;
                            }
                            //Baby_Food
                            else if (type == ItemBagFilter_Props.Food && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyFood)))
                            {
                                flag = true;
                            }
                            //Lucky
                            else if (type == ItemBagFilter_Props.Lucky && item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyLucky))
                            {
                                flag = true;
                            }
                            //Toys&Tools
                            else if (type == ItemBagFilter_Props.Tool && (
        item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyTool)))
                            {
                                flag = true;
                            }
                            //god
                            else if (type == ItemBagFilter_Props.God && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyGod)))
                            {
                                flag = true;
                            }
                            //图鉴
                            else if (type == ItemBagFilter_Props.Native && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyNative)))
                            {
                                flag = true;
                            }
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }
            return list;
        }

        public List<ClientItemData> GetFilteredBagOfRecentGetItem(ItemBagFilter_Recent type)
        {
            var sortList = new List<ClientItemData>();
            var currentList = m_dicAllItems.Values.ToList();
            //对现在获得的物品按时间排序
            SortItemByGrid(currentList);
            // Hidden expendables are dropped after the newest-first sort, so up to 30 visible
            // stacks remain.
            sortList = currentList.FindAll((x)=> { return !x.IsHideExpandable(); });

            // Take(30) keeps the 30 most recently updated visible stacks. A bag with fewer stacks
            // returns all of them.
            return sortList.ToList().Take(30).ToList();
        }

        /// <summary>
        /// Valid baby travel food stacks. Unlike the bag filters, there is no equipment or
        /// expendable check here. The Tool, Lucky and God methods below differ only in the sub-type
        /// they test.
        /// </summary>
        public List<ClientItemData> GetFilteredBagOfBabyTravelFood()
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (null != item && item.IsValid())
                {
                    if (item.IsBabyTravelByBag() && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyFood)))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        public List<ClientItemData> GetFilteredBagOfBabyTravelTool()
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (null != item && item.IsValid())
                {
                    if (item.IsBabyTravelByBag() && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyTool)))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        public List<ClientItemData> GetFilteredBagOfBabyTravelLucky()
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (null != item && item.IsValid())
                {
                    if (item.IsBabyTravelByBag() && item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyLucky))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        public List<ClientItemData> GetFilteredBagOfBabyTravelGod()
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (null != item && item.IsValid())
                {
                    if (item.IsBabyTravelByBag() && (item.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyGod)))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Valid stacks that count as baby native items, whatever their sub-type.
        /// </summary>
        public List<ClientItemData> GetFilteredBagOfBabyHandbook()
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (null != item && item.IsValid())
                {
                    if (item.IsBabyNativeByBag())
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// True when a stack of the given cloth type is in the current outfit from
        /// ClientClothGroups and is flagged as equipped.
        /// </summary>
        public bool IsEquipCurrTypeEquip(ItemCloth_3rdType type)
        {
            List<ClientItemData> items = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth();
            for (int i = 0; i < items.Count; ++i)
            {
                if (items[i] != null && items[i].IsCloth3rdType_ByType(type) && items[i].IsEquiped)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 杂物间
        /// </summary>
        public List<ClientItemData> GetFilteredBagOfSpecial(ItemBagFilter_Special type)
        {
            // The special bag (rings, badges, tracks, motions). The filter branches pick stacks
            // first, and the feature switches below can then remove them.
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    if (null != item && item.IsValid())
                    {
                        if (type == ItemBagFilter_Special.All && item.IsSpecialByBag())
                        {
                            flag = true;
                        }

                        else if (type == ItemBagFilter_Special.Ring && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Ring))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Special.Badge && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Badge))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Special.Track && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Track))
                        {
                            flag = true;
                        }
                        //运动道具
                        else if (type == ItemBagFilter_Special.Motion_Walk && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Walk))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Special.Motion_Run && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Run))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Special.Motion_Fly && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Fly))
                        {
                            flag = true;
                        }
                        //行走轨迹资源下架
                        if (!GameDefine.IsTrackOpen && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Track))
                        {
                            // While tracks are switched off, track stacks are removed under every
                            // filter, All included.
                            flag = false;
                        }

                        //3.1运动道具开关(#64542 )
                        if (!GameDefine.IsMotionOpen)
                        {
                            // While motions are switched off, all three motion types are removed,
                            // again under every filter.
                            if (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Walk) ||
                                item.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Run) ||
                                item.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Fly))
                            {
                                flag = false;
                            }
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Same rules as GetFilteredBagOfClothing, but a stack also needs a discolor config for its
        /// ItemID.
        /// </summary>
        public List<ClientItemData> GetFilteredDiyOfClothing(ItemBagFilter_Clothing type)
        {
            List<ClientItemData> list = new List<ClientItemData>();

            foreach (var item in this.m_dicAllItems.Values)
            {
                if (item.IsEquip())
                {
                    bool flag = false;
                    bool discolorFlag = Config_t_discolor.Singleton.GetConfig(item.ItemID) != null;
                    if (null != item && item.IsValid() && discolorFlag)
                    {
                        if (type == ItemBagFilter_Clothing.All && item.IsClothByBag())
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Clothing.Hair && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Hair))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Clothing.Coat && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Coat))
                        {
                            flag = true;
                        }
                        else if (type == ItemBagFilter_Clothing.Pants && item.IsCloth3rdType_ByType(ItemCloth_3rdType.Pants))
                        {
                            flag = true;
                        }
                        else if ((type == ItemBagFilter_Clothing.AllBody) && (item.IsCloth3rdType_ByType(ItemCloth_3rdType.AllBody) || item.IsCloth3rdType_ByType(ItemCloth_3rdType.UpBody) || item.IsCloth3rdType_ByType(ItemCloth_3rdType.All)))
                        {
                            flag = true;
                        }
                        else if ((type == ItemBagFilter_Clothing.Shoes) && (item.IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes) || item.IsCloth3rdType_ByType(ItemCloth_3rdType.Socks)))
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                        list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Lists the dyeable clothing in discolor config order. Owned stacks appear where their
        /// config entry falls. Configs the player does not own appear as created placeholder items,
        /// filtered by sex when sexFillter is true.
        /// </summary>
        public List<ClientItemData> GetDiyOfClothingOwnByOrder(ItemBagFilter_Clothing type, bool sexFillter = true)
        {
            List<ClientItemData> list = GetFilteredDiyOfClothing(type);
            List<ClientItemData> dicstList = new List<ClientItemData>();
            foreach (var dis in Config_t_discolor.Singleton.AllDiscolor)
            {
                // Only the first owned stack of each config ID is used. It is removed from list so
                // that it is not added twice, and any extra stacks of that ID stay in list.
                ClientItemData clientItem = list.Find(x => { return x.ItemID == dis.f_ID; });
                if (clientItem != null)
                {
                    dicstList.Add(clientItem);
                    list.Remove(clientItem);
                }
                else
                {
                    // The placeholder is built from the config ID alone and is not added to the
                    // bag indexes.
                    ClientItemData clientItem1 = ClientItemData.CreateItem(dis.f_ID);
                    if (sexFillter && !clientItem1.ComparedToSex(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex)) continue;

                    if (type == ItemBagFilter_Clothing.All)
                    {
                        dicstList.Add(clientItem1);
                    }
                    else if (type == ItemBagFilter_Clothing.Hair && clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.Hair))
                    {
                        dicstList.Add(clientItem1);
                    }
                    else if (type == ItemBagFilter_Clothing.Coat && clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.Coat))
                    {
                        dicstList.Add(clientItem1);
                    }
                    else if (type == ItemBagFilter_Clothing.Pants && clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.Pants))
                    {
                        dicstList.Add(clientItem1);
                    }
                    else if ((type == ItemBagFilter_Clothing.AllBody) && (clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.AllBody)
                        || clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.UpBody) || clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.All)))
                    {
                        dicstList.Add(clientItem1);
                    }
                    else if ((type == ItemBagFilter_Clothing.Shoes) && (clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes) || clientItem1.IsCloth3rdType_ByType(ItemCloth_3rdType.Socks)))
                    {
                        dicstList.Add(clientItem1);
                    }
                }
            }
            // Appends owned stacks that no config entry claimed.
            dicstList.AddRange(list);
            // Moves owned entries ahead of unowned ones. List.Sort is not a stable sort, so the
            // config order within each group may not be kept.
            SortItemByOwn(dicstList);
            return dicstList;
        }

        /// <summary>
        /// Appends every stack of the ItemID to result. result is not cleared here and must not be
        /// null.
        /// </summary>
        public void GetSameItemIDInBag(uint itemID, ref List<ClientItemData> result)
        {
            if (this.m_dicItemTypes.ContainsKey(itemID))
            {
                for (int i = 0; i < this.m_dicItemTypes[itemID].Count; i++)
                {
                    result.Add(this.m_dicItemTypes[itemID][i]);
                }
            }
        }

        /// <summary>
        /// Picks up to 30 stacks to preselect for decomposing. Stacks used in any cloth group,
        /// stacks that are equipped, and ItemIDs with a total of 1 are skipped. One permanent stack
        /// per ItemID is kept back.
        /// </summary>
        public List<ClientItemData> GetCanResolveItemList()
        {
            int curIndex = 0;
            List<long> equipItemSingleids = new List<long>();
            // Collects every SingleID referenced by any saved cloth group, treating 0 as an empty
            // slot.
            foreach (var clothGroupData in CSingleton<ClientClothGroups>.Singleton.ClothGroups)
            {
                foreach (var group in clothGroupData.Value.dicCloths)
                {
                    if (group.Value.SingleID != 0 && !equipItemSingleids.Contains(group.Value.SingleID))
                    {
                        equipItemSingleids.Add(group.Value.SingleID);
                    }
                }
            }
            List<ClientItemData> ListV = new List<ClientItemData>();
            List<uint> hasSuitList = new List<uint>();  //永久物品每种保留一件，不加入分解列表
            foreach (var item in this.m_dicAllItems.Values)
            {
                uint itemcount = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                // itemcount is the ItemID's total, not this stack's count. Example: a single stack
                // of count 1 is skipped, but two stacks of 1 each have a total of 2 and pass this
                // test.
                if (item.CanResolve && !item.IsEquiped && itemcount > 1 && !equipItemSingleids.Contains(item.SingleID))       //itemcount > 1  已穿着衣服不允许分解
                {
                    // The first permanent stack met for each ItemID is kept out of the list. Which
                    // stack that is depends on dictionary enumeration order.
                    if (item.MatureTimestamp == 0 && !hasSuitList.Contains(item.ItemID))
                    {
                        hasSuitList.Add(item.ItemID);
                    }
                    else
                    {
                        // A timed stack, or any further permanent stack of an ItemID already kept,
                        // is selected. IsSelect is set on the stack itself, so the flag persists
                        // on the bag object.
                        if (item.MatureTimestamp > 0 || (item.MatureTimestamp == 0 && hasSuitList.Contains(item.ItemID)))
                        {
                            item.IsSelect = true;
                            ListV.Add(item);
                            curIndex++;
                        }
                        // The limit of 30 is checked only on this path, so the loop ends right
                        // after the 30th selected stack.
                        if (curIndex >= 30) break;
                    }
                }
            }
            equipItemSingleids.Clear();
            return ListV;
        }

        /// <summary>
        /// Sorts newest first by UpdateTime. Ties fall back to the config f_FirstOrder, larger
        /// first. Example: times 50 and 80 sort as 80 then 50.
        /// </summary>
        public void SortItemByGrid(List<ClientItemData> list)
        {
            list.Sort(delegate (ClientItemData a, ClientItemData b)
            {
                if (a.UpdateTime != b.UpdateTime)
                {
                    return b.UpdateTime - a.UpdateTime;
                }
                else
                {
                    return b.ConfigData.f_FirstOrder.CompareTo(a.ConfigData.f_FirstOrder);
                }
            });
        }

        /// <summary>
        /// Sorts owned entries first, because b.CompareTo(a) on bools puts true before false.
        /// </summary>
        public void SortItemByOwn(List<ClientItemData> list)
        {
            list.Sort(delegate (ClientItemData a, ClientItemData b)
            {
                return b.IsOwn.CompareTo(a.IsOwn);
            });
        }

        /// <summary>
        /// Linear search by handbook ID. Returns null when no record has that ID.
        /// </summary>
        public Handbook GetHandbookById(ushort id)
        {
            Handbook target = null;
            for (int k = 0, count = handbookList.Count; k < count; ++k)
            {
                if (handbookList[k].m_nId == id)
                {
                    target = handbookList[k];
                    break;
                }
            }
            return target;
        }

        /// <summary>
        /// For a finished or rewarded handbook, returns the number of pieces in the sex-specific
        /// equip list. Example: "101|102||103" splits into 3, because empty entries are removed.
        /// Otherwise returns the number of pieces finished so far. It returns 0 when the ID is
        /// absent or the config is missing.
        /// </summary>
        public int GetSuitCountByID(ushort pokdexID)
        {
            for (int k = 0, count = handbookList.Count; k < count; ++k)
            {
                if (handbookList[k].m_nId == pokdexID)
                {
                    if (handbookList[k].m_nState == EHandlbookState.EHandbookState_Rewarded ||
                        handbookList[k].m_nState == EHandlbookState.EHandbookState_Finished)
                    {
                        Item_t_pokedex config = Config_t_pokedex.Singleton.GetConfig(pokdexID);
                        if (config != null)
                        {
                            Sex_Type sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
                            string[] strEquipIDs = null;
                            if (sex == Sex_Type.Boy)
                            {
                                strEquipIDs = config.f_MaleEquipList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            }
                            else if (sex == Sex_Type.Girl)
                            {
                                strEquipIDs = config.f_FemaleEquipList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            }
                            if (strEquipIDs != null)
                                return strEquipIDs.Length;
                        }
                    }
                    else
                        return handbookList[k].m_listFinished.Count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts the handbook configs of one type whose state is Finished or Rewarded. Config IDs
        /// are cast to ushort to match the record IDs.
        /// </summary>
        public int GetOveredHandbookCountByType(ePokedexType pokdexType)
        {
            int count = 0;
            List<Item_t_pokedex> gatherList = Config_t_pokedex.Singleton.GetSuitGather((uint)pokdexType);
            if (gatherList != null)
            {
                for (int j = 0, configsCount = gatherList.Count; j < configsCount; ++j)
                {
                    if (GetEHandbookStateByID((ushort)gatherList[j].f_PokedexID) == EHandlbookState.EHandbookState_Finished
                        || GetEHandbookStateByID((ushort)gatherList[j].f_PokedexID) == EHandlbookState.EHandbookState_Rewarded)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Returns the stored state, or EHandbookState_Init when no record has this ID.
        /// </summary>
        public EHandlbookState GetEHandbookStateByID(ushort Id)
        {
            for (int k = 0, count = handbookList.Count; k < count; ++k)
            {
                if (handbookList[k].m_nId == Id)
                {
                    return handbookList[k].m_nState;
                }
            }
            return EHandlbookState.EHandbookState_Init;
        }
        /// <summary>
        /// True only for the Rewarded state.
        /// </summary>
        public bool CheckIsGotPokedexRewardById(ushort id)
        {
            if (GetEHandbookStateByID(id) == EHandlbookState.EHandbookState_Rewarded)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// True only for Finished, meaning complete but not yet claimed.
        /// </summary>
        public bool CheckIsCanPokedexRewardById(ushort id)
        {
            if (GetEHandbookStateByID(id) == EHandlbookState.EHandbookState_Finished)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns 1 when the whole handbook is finished or rewarded. Otherwise it returns how many
        /// times the piece ID appears in the finished list, or 0 when the handbook is unknown.
        /// </summary>
        public int GetPokedexClothCountById(uint id, ushort pokedexId)
        {
            int count = 0;

            Handbook pokedex = GetHandbookById(pokedexId);
            if (pokedex != null)
            {
                if (pokedex.m_nState == EHandlbookState.EHandbookState_Rewarded || pokedex.m_nState == EHandlbookState.EHandbookState_Finished)
                {
                    count++;
                }
                else
                {
                    for (int k = 0, listCount = pokedex.m_listFinished.Count; k < listCount; ++k)
                    {
                        if (id == pokedex.m_listFinished[k])
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }
        /// <summary>
        /// Counts how many of the handbook's sex-specific compose IDs have a bag total above 0. An
        /// unknown handbook ID gives 0.
        /// </summary>
        public int GetSuitCountByID(uint handBookId, Sex_Type sex)
        {
            List<uint> idList = null;
            int suitCount = 0;
            var handbookIllDict = Config_t_Illustratedhandbook.Singleton.IllHandBookDict;
            if (handbookIllDict.ContainsKey(handBookId))
            {
                idList = sex == Sex_Type.Boy ?
                    handbookIllDict[handBookId].MaleComposeIDList : handbookIllDict[handBookId].FeMaleComposeIDList;
                for (int i = 0; i < idList.Count; i++)
                {
                    if (CSingleton<ClientItem>.Singleton.GetItemAllCount(idList[i]) > 0)
                        suitCount++;
                }
            }
            return suitCount;
        }

        List<Item_t_Illustratedhandbook> illClothList;
        List<Item_t_Illustratedhandbook> illConstellationClothList;
        /// <summary>
        /// The clothing red point. It checks the player clothing configs first and the star
        /// clothing configs second, and it stops at the first set ready to claim.
        /// </summary>
        public bool ShowClothRP()
        {
            illClothList = Config_t_Illustratedhandbook.Singleton.GetPlayerClothList;
            if (CollectFinished(illClothList))
                return true;
            //星座服饰
            illConstellationClothList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.StarCloth);
            if (CollectFinished(illConstellationClothList))
                return true;
            return false;
        }

        List<Item_t_Illustratedhandbook> illAccessoryList;
        public bool ShowAccessoryRP()
        {
            illAccessoryList = Config_t_Illustratedhandbook.Singleton.AccessoryClothList;
            return CollectFinished(illAccessoryList);
        }

        List<Item_t_Illustratedhandbook> illRideList;
        public bool ShowRideRP()
        {
            //方便配置原定坐骑
            illRideList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.Ride);
            return CollectFinished(illRideList);
        }

        List<Item_t_Illustratedhandbook> illWingList;
        public bool ShowWingRP()
        {
            illWingList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.Wing);
            return CollectFinished(illWingList);
        }

        List<Item_t_Illustratedhandbook> illSpiritList;
        List<uint> ownSpilitIdList = new List<uint>();
        /// <summary>
        /// The spirit red point. It fires when an owned spirit's handbook is not yet in the
        /// finished list.
        /// </summary>
        public bool ShowSpilitRP()
        {
            illSpiritList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(HandBookType.Spirit);
            if (illSpiritList.Count == 0) return false;
            List<ClientSpiritData> spiritList = CSingleton<ClientSpirit>.Singleton.GetAllOwnedSpiritList();

            Sex_Type sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            // The cached spirit ID list is rebuilt only when the owned count differs from the
            // cached count.
            if (spiritList.Count != ownSpilitIdList.Count)
            {
                ownSpilitIdList.Clear();
                foreach (var item in spiritList)
                {
                    ownSpilitIdList.Add(item.Config.f_SpiritID);
                }
            }
            foreach (var ill in illSpiritList)
            {
                // The female compose ID field is parsed as the spirit ID for both sexes.
                // uint.Parse throws FormatException on text that is not a number.
                uint spiritId = uint.Parse(ill.f_FemaleComposeID);

                if (ownSpilitIdList.Contains(spiritId))
                {
                    if (!CSingleton<ClientItem>.Singleton.FinishHandBookList.Contains(ill.f_IllustratedHandbookID))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The baby red point. It fires when a baby owns the first compose item of a child handbook
        /// that is not finished, and it returns false when there are no babies.
        /// </summary>
        public bool ShowBabyRP()
        {
            var childList = CSingleton<ClientBaby>.Singleton.Babies;
            if (childList.Count == 0) return false;
            Sex_Type sex = childList[0].EnumSex;
            illBabyList = Config_t_Illustratedhandbook.Singleton.GetChildClothList;
            var finishedIDList = CSingleton<ClientItem>.Singleton.FinishHandBookList;
            foreach (var ill in illBabyList)
            {
                if (CSingleton<ClientBaby>.Singleton.GetOwnItemAllCount(ill.FeMaleComposeIDList[0]) > 0)
                    if (!finishedIDList.Contains(ill.f_IllustratedHandbookID))
                    {
                        return true;
                    }
            }
            return false;
        }

        List<Item_t_Illustratedhandbook> illBabyList;
        /// <summary>
        /// Any one section with a ready handbook lights the overall red point. The || operator
        /// stops at the first true, so later sections are not evaluated.
        /// </summary>
        public bool ShowHandBookRP()
        {
            if (ShowClothRP() || ShowAccessoryRP() ||
                ShowRideRP() || ShowWingRP() ||
                ShowSpilitRP() || ShowBabyRP())
                return true;
            else
                return false;
        }
        #region private utility

        //集装服饰组服饰配件坐骑翅膀精灵通用逻辑，完成收集就亮红点。
        private bool CollectFinished(List<Item_t_Illustratedhandbook> list)
        {
            // Returns true at the first handbook that is ready to claim. A handbook is ready when
            // every compose ID for the player's sex has a bag total above 0, at least one stack of
            // those items has ExpiredTime 0, its ID is not in the finished list and its trimmed
            // compose ID string is not "0".
            var finishedIDList = CSingleton<ClientItem>.Singleton.FinishHandBookList;
            Sex_Type sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            if (list == null) return false;
            foreach (var ill in list)
            {
                string composeId = sex == Sex_Type.Boy ? ill.f_MaleComposeID : ill.f_FemaleComposeID;
                composeId = composeId.Trim(' ');
                var composeIdList = sex == Sex_Type.Boy ? ill.MaleComposeIDList : ill.FeMaleComposeIDList;
                int cout = 0;
                bool hasTimeless = false;
                // Example: compose IDs 10 and 11 with totals 1 and 2 give cout=2, which equals the
                // list count. One stack with ExpiredTime 0 then sets hasTimeless.
                for (int i = 0; i < composeIdList.Count; i++)
                {
                    if (CSingleton<ClientItem>.Singleton.GetItemAllCount(composeIdList[i]) > 0)
                        cout++;
                    var items = CSingleton<ClientItem>.Singleton.GetItemInfoByItemID(composeIdList[i]);
                    // GetItemInfoByItemID gives an empty list for unowned IDs, so this loop is
                    // safe for them.
                    foreach (var item in items)
                    {
                        if (item.ExpiredTime == 0)
                        {
                            hasTimeless = true;
                            break;
                        }
                    }
                }

                if (hasTimeless && cout >= composeIdList.Count && !finishedIDList.Contains(ill.f_IllustratedHandbookID) && composeId != "0")
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region ItemWnd House Package SortTools
        /// <summary>
        /// Sorts ascending by m_sortID, so entries given 0 (recent gains) come before the
        /// configured order.
        /// </summary>
        void SortHomeList(ref List<HomeHouseData> list)
        {
            //对于家园小屋里的物品进行排序，保证在仓库显示
            list.Sort(delegate (HomeHouseData a, HomeHouseData b)
            {
                return a.m_sortID.CompareTo(b.m_sortID);
            });
        }
        /// <summary>
        /// Splits warehouse entries into stacks of at most 9999. Example: 20000 gives 9999, 9999
        /// and 2. 19998 gives two stacks of 9999, and the remainder 0 is dropped.
        /// </summary>
        List<HomeHouseData> RedoList(List<HomeHouseData> list)
        {
            uint MaxCount = 9999;
            List<HomeHouseData> newList = new List<HomeHouseData>();
            foreach (var house in list)
            {
                if (house.count <= MaxCount)
                {
                    newList.Add(house);
                }
                else
                {
                    // This runs count/9999+1 times. The last pass holds the remainder and the
                    // earlier passes hold full stacks.
                    for (int i = 0; i < house.count / MaxCount + 1; ++i)
                    {
                        if (i == house.count / MaxCount)
                        {
                            HomeHouseData data = new HomeHouseData();
                            data.count = house.count % MaxCount;
                            data.itemID = house.itemID;
                            data.m_sortID = house.m_sortID;
                            data.time = house.time;
                            if (data.count != 0)
                                newList.Add(data);
                        }
                        else
                        {
                            HomeHouseData data = new HomeHouseData();
                            data.count = MaxCount;
                            data.itemID = house.itemID;
                            data.m_sortID = house.m_sortID;
                            data.time = house.time;
                            newList.Add(data);
                        }
                    }
                }
            }
            return newList;
        }

        /// <summary>
        /// Builds one warehouse entry per ItemID that has a warehouse config, using the ItemID's
        /// bag total. The entries are sorted and split, and then get consecutive indexID values
        /// starting at 0.
        /// </summary>
        public List<HomeHouseData> GetWarehouseItem()
        {
            Item_t_home_warehouse[] array = Config_t_home_warehouse.Singleton.Array;
            List<HomeHouseData> list = new List<HomeHouseData>();
            foreach (var item in this.m_dicAllItems.Values)
            {
                bool result = false;
                foreach (var type in array)
                {
                    if (item.ItemID == type.f_ItemID)
                    {
                        HomeHouseData data = new HomeHouseData();
                        // IDs gained recently get sort ID 0, so the ascending sort puts them
                        // first.
                        if (HomeRefreshList.Contains(type.f_ItemID))
                        {
                            data.m_sortID = 0;
                        }
                        else
                        {
                            data.m_sortID = type.f_Order_ID;
                        }
                        data.itemID = item.ItemID;
                        // For the plant-house type one item is not counted in the warehouse entry.
                        // Example: a total of 3 shows 2, and a total of 1 shows nothing.
                        if (type.f_type == (uint)HomeItemType.HomePlantHouse)
                        {
                            // This continue moves on to the next config row, not the next stack.
                            if (CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID) == 1) continue;
                            data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID) - 1;

                        }
                        else
                        {
                            data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                        }
                        data.time = item.MatureTimestamp;
                        // Skips the ItemID if an earlier stack already produced its entry, because
                        // the count used is the ItemID total rather than the stack count.
                        if (list.Count != 0)
                        {
                            foreach (var house in list)
                            {
                                if (house.itemID == item.ItemID)
                                {
                                    result = true;
                                }
                            }
                        }
                        if (!result)
                            list.Add(data);
                    }
                }
            }
            // The order is sort, then split, then index, so split stacks sit next to each other
            // and indexID follows the displayed order.
            SortHomeList(ref list);
            list = RedoList(list);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].indexID = i;
            }
            return list;
        }
        /// <summary>
        /// Same construction as the unfiltered overload, limited to one warehouse config type per
        /// case. Each case label pairs with the f_type value it compares. Any other filter value
        /// returns an empty list.
        /// </summary>
        public List<HomeHouseData> GetWarehouseItem(ItemWarehouseFilter kind)
        {
            Item_t_home_warehouse[] array = Config_t_home_warehouse.Singleton.Array;
            List<HomeHouseData> list = new List<HomeHouseData>();
            switch (kind)
            {
                case ItemWarehouseFilter.Seed:
                    foreach (var item in this.m_dicAllItems.Values)
                    {
                        bool result = false;
                        foreach (var type in array)
                        {
                            if (item.ItemID == type.f_ItemID && type.f_type == 0)
                            {
                                HomeHouseData data = new HomeHouseData();
                                data.m_sortID = type.f_Order_ID;
                                data.itemID = item.ItemID;
                                data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                                data.time = item.MatureTimestamp;
                                if (list.Count != 0)
                                {
                                    foreach (var house in list)
                                    {
                                        if (house.itemID == item.ItemID)
                                        {
                                            result = true;
                                        }
                                    }
                                }
                                if (!result)
                                    list.Add(data);
                            }
                        }
                    }
                    SortHomeList(ref list);
                    list = RedoList(list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].indexID = i;
                    }
                    break;
                case ItemWarehouseFilter.Fertilizer:
                    foreach (var item in this.m_dicAllItems.Values)
                    {
                        bool result = false;
                        foreach (var type in array)
                        {
                            if (item.ItemID == type.f_ItemID && type.f_type == 1)
                            {
                                HomeHouseData data = new HomeHouseData();
                                data.m_sortID = type.f_Order_ID;
                                data.itemID = item.ItemID;
                                data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                                data.time = item.MatureTimestamp;
                                if (list.Count != 0)
                                {
                                    foreach (var house in list)
                                    {
                                        if (house.itemID == item.ItemID)
                                        {
                                            result = true;
                                        }
                                    }
                                }
                                if (!result)
                                    list.Add(data);
                            }
                        }
                    }
                    SortHomeList(ref list);
                    list = RedoList(list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].indexID = i;
                    }
                    break;
                case ItemWarehouseFilter.Fruit:
                    foreach (var item in this.m_dicAllItems.Values)
                    {
                        bool result = false;
                        foreach (var type in array)
                        {
                            if (item.ItemID == type.f_ItemID && type.f_type == 2)
                            {
                                HomeHouseData data = new HomeHouseData();
                                data.m_sortID = type.f_Order_ID;
                                data.itemID = item.ItemID;
                                data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                                data.time = item.MatureTimestamp;
                                if (list.Count != 0)
                                {
                                    foreach (var house in list)
                                    {
                                        if (house.itemID == item.ItemID)
                                        {
                                            result = true;
                                        }
                                    }
                                }
                                if (!result)
                                    list.Add(data);
                            }
                        }
                    }
                    SortHomeList(ref list);
                    list = RedoList(list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].indexID = i;
                    }
                    break;
                case ItemWarehouseFilter.Vegetable:
                    foreach (var item in this.m_dicAllItems.Values)
                    {
                        bool result = false;
                        foreach (var type in array)
                        {
                            if (item.ItemID == type.f_ItemID && type.f_type == 3)
                            {
                                HomeHouseData data = new HomeHouseData();
                                data.m_sortID = type.f_Order_ID;
                                data.itemID = item.ItemID;
                                data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                                data.time = item.MatureTimestamp;
                                if (list.Count != 0)
                                {
                                    foreach (var house in list)
                                    {
                                        if (house.itemID == item.ItemID)
                                        {
                                            result = true;
                                        }
                                    }
                                }
                                if (!result)
                                    list.Add(data);
                            }
                        }
                    }
                    SortHomeList(ref list);
                    list = RedoList(list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].indexID = i;
                    }
                    break;
                case ItemWarehouseFilter.Cereal:
                    foreach (var item in this.m_dicAllItems.Values)
                    {
                        bool result = false;
                        foreach (var type in array)
                        {
                            if (item.ItemID == type.f_ItemID && type.f_type == 4)
                            {
                                HomeHouseData data = new HomeHouseData();
                                data.m_sortID = type.f_Order_ID;
                                data.itemID = item.ItemID;
                                data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                                data.time = item.MatureTimestamp;
                                if (list.Count != 0)
                                {
                                    foreach (var house in list)
                                    {
                                        if (house.itemID == item.ItemID)
                                        {
                                            result = true;
                                        }
                                    }
                                }
                                if (!result)
                                    list.Add(data);
                            }
                        }
                    }
                    SortHomeList(ref list);
                    list = RedoList(list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].indexID = i;
                    }
                    break;
                case ItemWarehouseFilter.Wood:
                    foreach (var item in this.m_dicAllItems.Values)
                    {
                        bool result = false;
                        foreach (var type in array)
                        {
                            if (item.ItemID == type.f_ItemID && type.f_type == 5)
                            {
                                HomeHouseData data = new HomeHouseData();
                                data.m_sortID = type.f_Order_ID;
                                data.itemID = item.ItemID;
                                data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID);
                                data.time = item.MatureTimestamp;
                                if (list.Count != 0)
                                {
                                    foreach (var house in list)
                                    {
                                        if (house.itemID == item.ItemID)
                                        {
                                            result = true;
                                        }
                                    }
                                }
                                if (!result)
                                    list.Add(data);
                            }
                        }
                    }
                    SortHomeList(ref list);
                    list = RedoList(list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].indexID = i;
                    }
                    break;
                case ItemWarehouseFilter.Furniture:
                    foreach (var item in this.m_dicAllItems.Values)
                    {
                        bool result = false;
                        foreach (var type in array)
                        {
                            // The furniture case uses the plant-house type and holds back one item
                            // per ItemID, in the same way as the unfiltered overload.
                            if (item.ItemID == type.f_ItemID && type.f_type == (uint)HomeItemType.HomePlantHouse)
                            {
                                HomeHouseData data = new HomeHouseData();
                                data.m_sortID = type.f_Order_ID;
                                data.itemID = item.ItemID;
                                if (CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID) == 1) continue;
                                data.count = CSingleton<ClientItem>.Singleton.GetItemAllCount(item.ItemID) - 1;

                                data.time = item.MatureTimestamp;
                                if (list.Count != 0)
                                {
                                    foreach (var house in list)
                                    {
                                        if (house.itemID == item.ItemID)
                                        {
                                            result = true;
                                        }
                                    }
                                }
                                if (!result)
                                    list.Add(data);
                            }
                        }
                    }
                    SortHomeList(ref list);
                    list = RedoList(list);
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].indexID = i;
                    }
                    break;
            }
            return list;
        }

        /// <summary>
        /// Returns one entry per bag stack whose ItemID is a furniture config key. Stacks of the
        /// same ItemID are not merged.
        /// </summary>
        public List<ClientItemData> GetFurniture()
        {
            List<ClientItemData> list = new List<ClientItemData>();
            var furnitureArray = Config_t_home_furniture.Singleton.configDic;
            foreach (var item in this.m_dicAllItems.Values)
            {
                if (furnitureArray.ContainsKey(item.ItemID))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        #endregion

        /// <summary>
        /// Entries whose m_nMatune is -1 are first merged per ItemID into a count with m_nMatune -1.
        /// The sum is taken as long and then cast to uint. Entries whose m_nMatune is not -1 are then
        /// added on their own, and the result is ordered by ItemID and split into stacks of at most 9999.
        /// </summary>
        public static List<RewardItemElem> RedoRewardElementList(ref List<RewardItemElem> rewardItemElems)
        {
            var otherAllGnftBs = rewardItemElems.Where(x => x.m_nMatune != -1);
            var groupAllbs = from s in rewardItemElems
                             where s.m_nMatune == -1
                             group s by s.m_nItemID
                                 into p
                                 select new
                                 {
                                     Key = p.Key,
                                     totalCount = (uint)p.Sum(x => (long)x.m_nCount)
                                 };
            List<RewardItemElem> rewardItems = new List<RewardItemElem>();
            foreach (var item in groupAllbs)
            {
                RewardItemElem rewardItemElem = new RewardItemElem();
                rewardItemElem.m_nItemID = item.Key;
                rewardItemElem.m_nCount = item.totalCount;
                rewardItemElem.m_nMatune = -1;
                rewardItems.Add(rewardItemElem);
            }
            foreach (var item in otherAllGnftBs)
            {
                rewardItems.Add(item);
            }

            // LINQ OrderBy is stable, so entries with the same ItemID keep their relative order.
            List<RewardItemElem> tempItems = rewardItems.OrderBy(x => x.m_nItemID).ToList();
            uint MaxCount = 9999;
            List<RewardItemElem> newList = new List<RewardItemElem>();
            foreach (var item in tempItems)
            {
                if (item.m_nCount <= MaxCount)
                {
                    newList.Add(item);
                }
                else
                {
                    // Example: a merged count of 25000 gives 9999, 9999 and 5002. Entries whose
                    // m_nMatune is not -1 are split in the same way and keep their m_nMatune.
                    for (int i = 0; i < item.m_nCount / MaxCount + 1; ++i)
                    {
                        if (i == item.m_nCount / MaxCount)
                        {
                            RewardItemElem data = new RewardItemElem();
                            data.m_nCount = item.m_nCount % MaxCount;
                            data.m_nItemID = item.m_nItemID;
                            data.m_nMatune = item.m_nMatune;
                            if (data.m_nCount != 0)
                                newList.Add(data);
                        }
                        else
                        {
                            RewardItemElem data = new RewardItemElem();
                            data.m_nCount = MaxCount;
                            data.m_nItemID = item.m_nItemID;
                            data.m_nMatune = item.m_nMatune;
                            newList.Add(data);
                        }
                    }
                }
            }
            return newList;
        }

        /// <summary>
        /// Adds a SingleID to the just-got list and raises NewGetEvent(true) only when it was not
        /// already there.
        /// </summary>
        void AddJustGetItems(long id)
        {
            if (!justGetItems.Contains(id))
            {
                justGetItems.Add(id);
                NewGetEvent?.Invoke(true);
            }
        }
        /// <summary>
        /// True when the SingleID is currently marked as just got.
        /// </summary>
        public bool ContainJustGetItem(long id)
        {
            return justGetItems.Contains(id);
        }

        /// <summary>
        /// Removes the mark and raises NewGetEvent(false) only when the ID was present, so deleting
        /// a stack that was never marked raises nothing.
        /// </summary>
        public void RemoveJustGetItem(long id)
        {
            if (justGetItems.Contains(id))
            {
                justGetItems.Remove(id);
                NewGetEvent?.Invoke(false);
            }
        }


        /// <summary>
        /// SingleIDs gained during this session that the UI has not yet cleared. ClearData does not
        /// touch this list.
        /// </summary>
        private List<long> justGetItems = new List<long>();

        /// <summary>
        /// True when any stack in the list is marked as just got. A null or empty list gives false.
        /// </summary>
        public bool ContainJustGetItems(List<ClientItemData> _listCurItem)
        {
            if (null == _listCurItem || _listCurItem.Count == 0)
            {
                return false;
            }

            return null != _listCurItem.Find(x => justGetItems.Contains(x.SingleID));
        }


        public bool isJustGetItemEmpty()
        {
            if (justGetItems.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null stack gives false, and any other stack is looked up by its SingleID.
        /// </summary>
        public bool ContainJustGetItem(ClientItemData item)
        {
            if (item == null) return false;

            return justGetItems.Contains(item.SingleID);
        }


        /// <summary>
        /// Time-limited gift records keyed by the decoded singleID. SyncGiftOpenLimit rebuilds this
        /// dictionary on each sync.
        /// </summary>
        Dictionary<long, LimitTimeGiftData> dicLimitGift = new Dictionary<long, LimitTimeGiftData>();
        /// <summary>
        /// Gift open counts per ItemID. SyncGiftOpenLimit replaces this dictionary, and
        /// single-stack use replies add to it.
        /// </summary>
        Dictionary<uint, uint> dicOpenCountGift = new Dictionary<uint, uint>();
    }
}
