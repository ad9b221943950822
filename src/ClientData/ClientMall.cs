/*
 * Holds the client-side copy of the mall's goods and turns it into per-tab lists, purchases and
 * gift sends. A server sync push lazily creates the filter dictionaries, stores each goods by
 * ItemID, files it into category buckets through AddInFilter, and then merges the new-item
 * easter-egg flags with those saved in PlayerPrefs. UI code reads the buckets through the
 * Get...Goods methods, which filter by sex, baby flag, country and sell time, and reorders the
 * results with SortGoodsByType. Buying and sending build a request from the selected shopping-cart
 * lines and share GameHelper.buyGoodsDataForStats with their reply handlers for analytics. A
 * SwitchLineSuccess message wipes the data, and the next sync rebuilds it.
 */
using System;
using System.Text;
using System.Collections.Generic;

using Common.Utils;
using Common.Messenger;
using static Common.AppInterface;

using Modules.UI;

using UnityGMClient;
using UnityEngine;

using Analysis;

namespace ClientData
{
    /// <summary>
    /// Singleton mall data store used as a client data processer. Its filter and egg dictionaries
    /// exist only from the first sync push until the next CleanData, so the Get...Goods filter
    /// methods and SaveEasterEggs must run after a sync.
    /// </summary>
    public class ClientMall : UnityGMClient.Network.Utility.CSingleton<ClientMall>, IClentDataProcesser
    {
        #region 常量声明
        public const float RATIO_PT2GEM = 10.0f;
        public const float RATIO_GOLD2GEM = 100.0f;
        public const UInt16 MaxBuyCount = 9999;
        /// <summary>
        /// Message name broadcast with the reply's byte buy type after a purchase reply with a zero
        /// code.
        /// </summary>
        public const string Str_OnMallBuyResHandle = "MallBuyResHandle";
        /// <summary>
        /// Broadcast with no arguments after a gift send reply with a zero code.
        /// </summary>
        public const string Str_OnMallSendResHandle = "MallSendResHandle";
        public const string Str_OnMallRenewResHandle = "MallRenewResHandle";
        public const string Str_OnMallGiftClickItem = "Str_OnMallGiftClickItem";
        public const string Str_OnMallGiftItemId = "Str_OnMallGiftItemId";

        #endregion

        #region Member Variables

        /// <summary>
        /// Every synced goods, keyed by ItemID. CleanData empties this dictionary but keeps the
        /// instance. Each sync push adds to it with Dictionary.Add, so an ItemID that repeats
        /// before the next CleanData throws ArgumentException.
        /// </summary>
        private Dictionary<uint, ClientGoodsData> m_DicAllGoods = new Dictionary<uint, ClientGoodsData>();

        # region 种类过滤字典
        //推荐
        Dictionary<MallFilter_Recommend, List<ClientGoodsData>> m_DicFilter_Recommend;
        //服饰
        Dictionary<MallFilter_Clothing, List<ClientGoodsData>> m_DicFilter_Clothing;
        //身饰
        Dictionary<MallFilter_Jewelry, List<ClientGoodsData>> m_DicFilter_Jewelry;
        //道具
        Dictionary<MallFilter_Props, List<ClientGoodsData>> m_DicFilter_Props;
        //其他
        Dictionary<MallFilter_Special, List<ClientGoodsData>> m_DicFilter_Special;
        //非卖品
        Dictionary<MallFilter_NotForMale, List<ClientGoodsData>> m_DicFilter_NotForMale;
        //按国家区分
        Dictionary<MallFilter_CountryType1, List<ClientGoodsData>> m_DicFilter_CountryType1;
        /// <summary>
        /// New-item easter eggs for the current role, mapping ItemID to a flag that SaveEasterEggs
        /// sets to true. Entries still false are the ones GetEasterEggsNewItemID can return. It is
        /// null until InitData runs and null again after CleanData.
        /// </summary>
        Dictionary<uint, bool> m_DicEasterEggs;

        #endregion


        /// <summary>
        /// 当前商城排序方式
        /// </summary>
        /// <value>The current sort type.</value>
        public eMallGoodsSortType CurrentSortType { get; set; }

        /// <summary>
        /// Set by InitData and reset by CleanData, so the first sync after a line switch recreates
        /// the dictionaries that CleanData set to null.
        /// </summary>
        private bool isInitData = false;

        #endregion

        #region public method

        /// <summary>
        /// Returns the first ItemID whose flag is still false, in the dictionary's enumeration
        /// order. It returns 0 when no such entry exists or the dictionary has not been created, so
        /// 0 also serves as the "none" result.
        /// </summary>
        public uint GetEasterEggsNewItemID()
        {
            if (m_DicEasterEggs == null)
            {
                return 0;
            }

            var iterator = m_DicEasterEggs.GetEnumerator();
            while (iterator.MoveNext())
            {
                if (!iterator.Current.Value)
                {
                    return iterator.Current.Key;
                }
            }
            return 0;
        }
        #endregion

        #region Message Handle
        /// <summary>
        /// Starts the session with the default sort order and hooks the sync push that fills the
        /// mall. It also clears all data when a line switch succeeds, so the next sync push starts
        /// from empty.
        /// </summary>
        public void RegisterMessage()
        {
            CurrentSortType = eMallGoodsSortType.DefaultSort;
            ClientHandle.RegPushMsg_Mall_Sync(OnPushMsgMallAllGoodsInfo);

            Messenger.AddListener("SwitchLineSuccess", CleanData);
        }

        public void RemoveMessage()
        {
            Messenger.RemoveListener("SwitchLineSuccess", CleanData);
        }

        /// <summary>
        /// Public entry to CleanData for the data processer interface. Because CleanData resets the
        /// init flag, the next sync push runs InitData again.
        /// </summary>
        public void ClearData()
        {
            CleanData();
        }

        public void Update()
        {
        }

        #endregion

        #region Register message handlers
        // 商城信息推送
        void OnPushMsgMallAllGoodsInfo(System.Object param)
        {
            GameMsg_S2C_Mall_Sync backParam = param as GameMsg_S2C_Mall_Sync;
            // AddInFilter indexes the filter buckets, so they must exist first. After a CleanData
            // they are null, and the first push afterwards recreates them here.
            if (isInitData == false)
            {
                InitData();
            }

            ClientGoodsData goods = null;
            // Collects the ItemIDs of new goods that have an entry in Config_t_quest_condition,
            // without duplicates. ReadEasterEggs receives this list once the whole batch has been
            // filed.
            List<uint> idList = new List<uint>();
            for (int i = 0; i < backParam.m_listData.Count; ++i)
            {
                goods = ClientGoodsData.Create(backParam.m_listData[i]);
                // 新品彩蛋系统
                if (goods.IsNew && Config_t_quest_condition.Singleton.ContainsKey(goods.ItemID))
                {
                    if (!idList.Contains(goods.ItemID))
                    {
                        idList.Add(goods.ItemID);
                    }
                }

                // This uses Add, not the indexer. A goods whose ItemID already arrived in this
                // push, or in an earlier push since CleanData, throws here and stops the batch
                // before ReadEasterEggs runs.
                m_DicAllGoods.Add(goods.ItemID, goods);
                // Files the goods into its category buckets. The buckets keep arrival order, and
                // the getters filter them without sorting.
                AddInFilter(goods);
            }
            // 新品彩蛋系统
            ReadEasterEggs(idList);
        }

        /// <summary>
        /// Marks an egg as found and saves the whole dictionary, but only when the ItemID is known
        /// and its flag is still false. Repeated calls and unknown ItemIDs write nothing and
        /// broadcast nothing. A sync must have run first, because m_DicEasterEggs is null before
        /// InitData.
        /// </summary>
        public void SaveEasterEggs(uint itemId)
        {
            if (m_DicEasterEggs.ContainsKey(itemId) && m_DicEasterEggs[itemId] == false)
            {
                m_DicEasterEggs[itemId] = true;
                StringBuilder sb = new StringBuilder();
                var iterator = m_DicEasterEggs.GetEnumerator();
                while (iterator.MoveNext())
                {
                    // Serialises each entry as "ItemID,flag;" with the flag written as 1 or 0. For
                    // example, {101: true, 205: false} becomes "101,1;205,0;", which is the format
                    // ReadEasterEggs parses.
                    sb.AppendFormat("{0},{1};", iterator.Current.Key, iterator.Current.Value ? 1 : 0);
                }
                StringBuilder key = new StringBuilder();
                // The PlayerPrefs key is the role ID followed by "EasterEggs", so each role on a
                // device keeps its own record.
                key.Append(ClientPlayer.Singleton.RoleInfo.RoleID);
                key.Append("EasterEggs");
                PlayerPrefs.SetString(key.ToString(), sb.ToString());

                // Notifies listeners only after the new state has been written.
                Messenger.Broadcast("Str_RefeshWorldEasterEggs");
            }
        }
        /// <summary>
        /// Merges the saved flags with the ItemIDs of this push's new goods. Saved entries are kept
        /// only for ItemIDs in the list, and list ItemIDs without a saved entry start as false. For
        /// example, saved "101,1;300,0;" with list {101, 205} gives {101: true, 205: false}; 300 is
        /// dropped in memory and is gone from storage after the next SaveEasterEggs.
        /// </summary>
        void ReadEasterEggs(List<uint> list)
        {
            StringBuilder key = new StringBuilder();
            key.Append(ClientPlayer.Singleton.RoleInfo.RoleID);
            key.Append("EasterEggs");
            // The stored text is split on ";" into pieces and each piece on ","; a piece without a
            // comma is skipped.
            string[] kv = PlayerPrefs.GetString(key.ToString()).Split(';');
            for (int i = 0, max = kv.Length; i < max; i++)
            {
                string[] value = kv[i].Split(',');
                if (value.Length > 1)
                {
                    // uint.Parse and byte.Parse throw on a malformed stored value, and that aborts
                    // the rest of the merge, including the loop that adds unsaved ItemIDs.
                    uint itemId = uint.Parse(value[0]);
                    bool isEgg = byte.Parse(value[1]) == 1;

                    // An ItemID already present, whether from an earlier push or an earlier piece,
                    // keeps its existing flag.
                    if (list.Contains(itemId) && !m_DicEasterEggs.ContainsKey(itemId))
                    {
                        m_DicEasterEggs.Add(itemId, isEgg);
                    }
                }
            }
            // 没有记录的蛋 加入Dictionary
            for (int i = 0, max = list.Count; i < max; i++)
            {
                if (!m_DicEasterEggs.ContainsKey(list[i]))
                {
                    m_DicEasterEggs.Add(list[i], false);
                }
            }

        }

        /// <summary>
        /// 商城购买
        /// </summary>
        /// <param name="type"></param>
        public void MallBuyGoods(OpenShoppingCartType type)
        {
            // Shows the busy indicator that OnMallBuyGoodsResHandle hides. The overload below,
            // which takes a custom callback, shows no indicator and leaves the whole reply,
            // including the analytics list, to that callback.
            UIMessageMgr.ShowMsgWait(true);

            MallBuyGoods(type, OnMallBuyGoodsResHandle);
        }

        /// <summary>
        /// Builds one BuyItem for each selected cart line of the given cart type and sends them all
        /// in a single request. Unselected lines are skipped, so a cart with nothing selected still
        /// sends a request with an empty item list.
        /// </summary>
        public void MallBuyGoods(OpenShoppingCartType type, System.Action<System.Object> onReturn)
        {
            // 获取要购买的物品列表
            List<ShoppingCart_Goods> goodsListInCart = ShoppingCartData.Singleton.GetGoodsByType(type);

            GameMsg_C2S_Mall_Buy tSenData = new GameMsg_C2S_Mall_Buy();

            // Maps the cart type to the request's buy type code: BuyAll is 1, QuickBuy is 2,
            // QuickBuyAndUse is 3 and any other type is 0. On success the reply's m_nBuyType is
            // what gets broadcast.
            if (type == OpenShoppingCartType.BuyAll)
            {
                tSenData.m_nBuyType = 1;
            }
            else if (type == OpenShoppingCartType.QuickBuy)
            {
                tSenData.m_nBuyType = 2;
            }
            else if (type == OpenShoppingCartType.QuickBuyAndUse)
            {
                tSenData.m_nBuyType = 3;
            }
            else
            {
                tSenData.m_nBuyType = 0;
            }

            tSenData.m_listItems = new List<BuyItem>();
            // The send flow and both reply handlers share this stats list. Clearing it first keeps
            // lines from an earlier request that failed or was never answered out of this
            // request's analytics.
            GameHelper.buyGoodsDataForStats.Clear();
            for (int i = 0, max = goodsListInCart.Count; i < max; ++i)
            {
                if (goodsListInCart[i].m_IsSelected)
                {
                    BuyItem pBuyItem = new BuyItem();

                    pBuyItem.m_nItemType = goodsListInCart[i].m_Goods.ItemData.ItemID;
                    pBuyItem.m_nCount = goodsListInCart[i].m_BuyCount;
                    pBuyItem.m_nCurrency = (byte)goodsListInCart[i].m_Goods.CurrencyType;
                    pBuyItem.m_nPriceType = (byte)goodsListInCart[i].m_PriceType;

                    ClientGoodsPrices goodsPrice = goodsListInCart[i].m_Goods.GetGoodsPrices(goodsListInCart[i].m_PriceType);
                    // The line cost is the chosen price option's current unit price times the
                    // count; for example, 30 per unit times 3 gives 90.
                    pBuyItem.m_nCost = goodsPrice.CurrentPrice * goodsListInCart[i].m_BuyCount;

                    tSenData.m_listItems.Add(pBuyItem);
                    // Only gem-priced lines are recorded, and they feed the spend analytics fired
                    // when the reply succeeds.
                    if (goodsListInCart[i].m_Goods.CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
                    {
                        BuyGoodsDataForStat buygood = new BuyGoodsDataForStat();
                        buygood.buyItemIDs = pBuyItem.m_nItemType;
                        buygood.costCount = pBuyItem.m_nCost;
                        GameHelper.buyGoodsDataForStats.Add(buygood);
                    }
                }

            }

            // The reply goes to onReturn, and this method returns without waiting for it.
            ClientHandle.SendMsg_Mall_Buy(tSenData, onReturn);
        }

        // 商城购买的回复
        void OnMallBuyGoodsResHandle(System.Object param)
        {
            // Hides the busy indicator before any check, so it is dismissed on both the error path
            // and the success path.
            UIMessageMgr.ShowMsgWait(false);

            GameMsg_S2C_Mall_BuyRes response = param as GameMsg_S2C_Mall_BuyRes;
            // A non-zero code is shown as a localized message whose key is the code's decimal
            // text. The stats list is left as it is here; the next buy or send build clears it.
            if (response.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(response.m_nMsgCode.ToString()));
                return;
            }
            List<BuyGoodsDataForStat> buyGoodsForStat = GameHelper.buyGoodsDataForStats;
            for (int i = 0; i < buyGoodsForStat.Count; i++)
            {
                // Fires one spend event for each gem-priced line, passing its total cost and
                // ItemID. The list is cleared afterwards so a later reply cannot report the same
                // lines again.
                AnalysisManager.FireBaseVirtual(AnalysisEventType.SPEND_VIRTUAL_SURRENCY, buyGoodsForStat[i].costCount, "3", buyGoodsForStat[i].buyItemIDs.ToString() ?? "");
            }
            GameHelper.buyGoodsDataForStats.Clear();
            // Listeners receive the buy type from the reply, so they can react differently to each
            // kind of purchase.
            Messenger<byte>.Broadcast(Str_OnMallBuyResHandle, response.m_nBuyType);
        }

        /// <summary>
        /// 商城赠送
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="type"></param>
        public void MallSendGoods(uint roleID, OpenShoppingCartType type)
        {
            // 获取要购买的物品列表
            List<ShoppingCart_Goods> goodsListInCart = ShoppingCartData.Singleton.GetGoodsByType(type);

            // Builds the item list the same way as MallBuyGoods, but the request is addressed to
            // roleID and carries no buy type. Unlike MallBuyGoods, the busy indicator appears only
            // after the list is built, and the reply always goes to OnMallSendGoodsResHandle.
            GameMsg_C2S_Mall_Send tSenData = new GameMsg_C2S_Mall_Send();

            tSenData.m_nTargetRoleID = roleID;
            tSenData.m_listItems = new List<BuyItem>();

            GameHelper.buyGoodsDataForStats.Clear();
            for (int i = 0, max = goodsListInCart.Count; i < max; ++i)
            {
                if (goodsListInCart[i].m_IsSelected)
                {
                    BuyItem pBuyItem = new BuyItem();

                    pBuyItem.m_nItemType = goodsListInCart[i].m_Goods.ItemData.ItemID;
                    pBuyItem.m_nCount = goodsListInCart[i].m_BuyCount;
                    pBuyItem.m_nCurrency = (byte)goodsListInCart[i].m_Goods.CurrencyType;
                    pBuyItem.m_nPriceType = (byte)goodsListInCart[i].m_PriceType;

                    ClientGoodsPrices goodsPrice = goodsListInCart[i].m_Goods.GetGoodsPrices(goodsListInCart[i].m_PriceType);
                    // Line total again: the current unit price of the chosen price option times
                    // the count.
                    pBuyItem.m_nCost = goodsPrice.CurrentPrice * goodsListInCart[i].m_BuyCount;

                    tSenData.m_listItems.Add(pBuyItem);
                    if (goodsListInCart[i].m_Goods.CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
                    {
                        BuyGoodsDataForStat buygood = new BuyGoodsDataForStat();
                        buygood.buyItemIDs = pBuyItem.m_nItemType;
                        buygood.costCount = pBuyItem.m_nCost;
                        GameHelper.buyGoodsDataForStats.Add(buygood);
                    }
                }

            }

            //显示忙碌
            UIMessageMgr.ShowMsgWait(true);

            ClientHandle.SendMsg_Mall_Send(tSenData, OnMallSendGoodsResHandle);
        }

        // 商城赠送的回复
        void OnMallSendGoodsResHandle(System.Object param)
        {
            // Mirrors the buy reply: it hides the busy indicator and shows a localized error for a
            // non-zero code. Otherwise it reports gem spends, clears the shared list and
            // broadcasts Str_OnMallSendResHandle with no payload.
            UIMessageMgr.ShowMsgWait(false);

            GameMsg_S2C_Mall_SendRes response = param as GameMsg_S2C_Mall_SendRes;
            if (response.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(response.m_nMsgCode.ToString()));
                return;
            }
            List<BuyGoodsDataForStat> buyGoodsForStat = GameHelper.buyGoodsDataForStats;

            for (int i = 0; i < buyGoodsForStat.Count; i++)
            {
                AnalysisManager.FireBaseVirtual(AnalysisEventType.SPEND_VIRTUAL_SURRENCY, buyGoodsForStat[i].costCount, "3", buyGoodsForStat[i].buyItemIDs.ToString() ?? "");
            }
            GameHelper.buyGoodsDataForStats.Clear();
            Messenger.Broadcast(Str_OnMallSendResHandle);
        }

        /// <summary>
        /// 商城续时
        /// </summary>
        public void MallGoodsRenew(ClientItemData renewItem, ClientGoodsData goods, int index)
        {
        }

        #endregion

        #region Public methos
        /// <summary>
        /// Returns the synced goods for an ItemID, or null when the ItemID is unknown or the data
        /// was cleared by a line switch.
        /// </summary>
        public ClientGoodsData GetGoodsByID(uint itemID)
        {
            ClientGoodsData goodsData = null;
            if (m_DicAllGoods.TryGetValue(itemID, out goodsData))
            {
                return goodsData;
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region private method

        /// <summary>
        /// Creates each missing container. Every filter dictionary gets one empty list for each
        /// enum value from its loop's start value up to, but not including, Max, so AddInFilter and
        /// the getters can index those values without checking for the key first. Containers that
        /// already exist are kept as they are.
        /// </summary>
        void InitData()
        {
            isInitData = true;

            if (m_DicAllGoods == null)
            {
                m_DicAllGoods = new Dictionary<uint, ClientGoodsData>();
            }

            if (m_DicFilter_Recommend == null)
            {
                // The recommend lists start at Hot. These dictionaries take an equality comparer
                // from ItemCommonDef, except the country dictionary below, which uses the default
                // comparer.
                m_DicFilter_Recommend = new Dictionary<MallFilter_Recommend, List<ClientGoodsData>>(ItemCommonDef.MallFilterRecommendEnumComparer); ;
                for (MallFilter_Recommend pEnum = MallFilter_Recommend.Hot; pEnum < MallFilter_Recommend.Max; pEnum++)
                {
                    m_DicFilter_Recommend.Add(pEnum, new List<ClientGoodsData>());
                }
            }

            if (m_DicFilter_Clothing == null)
            {
                m_DicFilter_Clothing = new Dictionary<MallFilter_Clothing, List<ClientGoodsData>>(ItemCommonDef.MallFilterClothEnumComparer); ;
                for (MallFilter_Clothing pEnum = MallFilter_Clothing.All; pEnum < MallFilter_Clothing.Max; pEnum++)
                {
                    m_DicFilter_Clothing.Add(pEnum, new List<ClientGoodsData>());
                }
            }

            if (m_DicFilter_Jewelry == null)
            {
                m_DicFilter_Jewelry = new Dictionary<MallFilter_Jewelry, List<ClientGoodsData>>(ItemCommonDef.MallFilterJewelryEnumComparer); ;
                for (MallFilter_Jewelry pEnum = MallFilter_Jewelry.All; pEnum < MallFilter_Jewelry.Max; pEnum++)
                {
                    m_DicFilter_Jewelry.Add(pEnum, new List<ClientGoodsData>());
                }
            }

            if (m_DicFilter_Props == null)
            {
                m_DicFilter_Props = new Dictionary<MallFilter_Props, List<ClientGoodsData>>(ItemCommonDef.MallFilterPropsEnumComparer); ;
                for (MallFilter_Props pEnum = MallFilter_Props.All; pEnum < MallFilter_Props.Max; pEnum++)
                {
                    m_DicFilter_Props.Add(pEnum, new List<ClientGoodsData>());
                }
            }

            if (m_DicFilter_Special == null)
            {
                m_DicFilter_Special = new Dictionary<MallFilter_Special, List<ClientGoodsData>>(ItemCommonDef.MallFilterEquipEnumComparer); ;
                for (MallFilter_Special pEnum = MallFilter_Special.All; pEnum < MallFilter_Special.Max; pEnum++)
                {
                    m_DicFilter_Special.Add(pEnum, new List<ClientGoodsData>());
                }
            }

            if (m_DicFilter_NotForMale == null)
            {
                m_DicFilter_NotForMale = new Dictionary<MallFilter_NotForMale, List<ClientGoodsData>>(ItemCommonDef.MallFilterNotForMaleEnumComparer); ;
                for (MallFilter_NotForMale pEnum = MallFilter_NotForMale.All; pEnum < MallFilter_NotForMale.Max; pEnum++)
                {
                    m_DicFilter_NotForMale.Add(pEnum, new List<ClientGoodsData>());
                }
            }

            if (m_DicFilter_CountryType1 == null)
            {
                // The country lists start at Japanese. AddInFilter files goods with Country 1 or 2
                // here, and goods with any other non-zero Country land in no country list.
                m_DicFilter_CountryType1 = new Dictionary<MallFilter_CountryType1, List<ClientGoodsData>>();
                for (MallFilter_CountryType1 pEnum = MallFilter_CountryType1.Japanese; pEnum < MallFilter_CountryType1.Max; pEnum++)
                {
                    m_DicFilter_CountryType1.Add(pEnum, new List<ClientGoodsData>());
                }
            }

            // The egg dictionary is created empty; ReadEasterEggs fills it after all goods of the
            // push have been filed.
            if (m_DicEasterEggs == null)
            {
                m_DicEasterEggs = new Dictionary<uint, bool>();
            }
        }


        //清空数据的地方
        void CleanData()
        {
            // Resets the flag so the next sync runs InitData. The goods dictionary is emptied but
            // kept, while the filter and egg dictionaries are emptied and set to null. Until that
            // sync, the Get...Goods filter methods, SaveEasterEggs and AddInFilter must not run;
            // GetEasterEggsNewItemID checks for null and returns 0, and GetGoodsByID and the name
            // searches read only the goods dictionary.
            isInitData = false;

            if (m_DicAllGoods != null)
            {
                m_DicAllGoods.Clear();
            }

            if (m_DicFilter_Recommend != null)
            {
                m_DicFilter_Recommend.Clear();
            }
            m_DicFilter_Recommend = null;

            if (m_DicFilter_Clothing != null)
            {
                m_DicFilter_Clothing.Clear();
            }
            m_DicFilter_Clothing = null;

            if (m_DicFilter_Jewelry != null)
            {
                m_DicFilter_Jewelry.Clear();
            }
            m_DicFilter_Jewelry = null;

            if (m_DicFilter_Props != null)
            {
                m_DicFilter_Props.Clear();
            }
            m_DicFilter_Props = null;

            if (m_DicFilter_Special != null)
            {
                m_DicFilter_Special.Clear();
            }
            m_DicFilter_Special = null;

            if (m_DicFilter_NotForMale != null)
            {
                m_DicFilter_NotForMale.Clear();
            }
            m_DicFilter_NotForMale = null;

            if (m_DicFilter_CountryType1 != null)
            {
                m_DicFilter_CountryType1.Clear();
            }
            m_DicFilter_CountryType1 = null;

            if (m_DicEasterEggs != null)
            {
                m_DicEasterEggs.Clear();
            }
            m_DicEasterEggs = null;
        }

        /// <summary>
        /// Sorts the recommend, clothing, jewelry, props, special and not-for-sale lists in place
        /// with MallGoodsComparer. It indexes every value up to Max, so InitData must have run
        /// first.
        /// </summary>
        void SortFilterData()
        {
            MallGoodsComparer comparer = new MallGoodsComparer();
            for (MallFilter_Recommend i = MallFilter_Recommend.Hot; i < MallFilter_Recommend.Max; ++i)
            {
                m_DicFilter_Recommend[i].Sort(comparer);
            }

            for (MallFilter_Clothing i = MallFilter_Clothing.All; i < MallFilter_Clothing.Max; ++i)
            {
                m_DicFilter_Clothing[i].Sort(comparer);
            }

            for (MallFilter_Jewelry i = MallFilter_Jewelry.All; i < MallFilter_Jewelry.Max; ++i)
            {
                m_DicFilter_Jewelry[i].Sort(comparer);
            }

            for (MallFilter_Props i = MallFilter_Props.All; i < MallFilter_Props.Max; ++i)
            {
                m_DicFilter_Props[i].Sort(comparer);
            }

            for (MallFilter_Special i = MallFilter_Special.All; i < MallFilter_Special.Max; ++i)
            {
                m_DicFilter_Special[i].Sort(comparer);
            }

            for (MallFilter_NotForMale i = MallFilter_NotForMale.All; i < MallFilter_NotForMale.Max; ++i)
            {
                m_DicFilter_NotForMale[i].Sort(comparer);
            }
        }

        /// <summary>
        /// Files one goods into buckets. It goes into recommend Hot when it is for sale and is hot,
        /// new, or discounted without being a gift. It goes into a country list when its Country is
        /// 1 or 2. Then at most one category chain applies, with not-for-sale checked before
        /// special, clothing, jewelry and expendable, and within that chain the first matching
        /// sub-type wins.
        /// </summary>
        void AddInFilter(ClientGoodsData goods)
        {
            //推荐界面过滤
            if (!goods.IsNotForSale)
            {
                // Example: a discounted goods that is also flagged as a gift stays out of Hot
                // unless it is hot or new as well.
                if (goods.IsHot || goods.IsNew || (goods.IsDiscount && !goods.IsShowGift))
                {
                    m_DicFilter_Recommend[MallFilter_Recommend.Hot].Add(goods);
                }
            }

            if (goods.Country == 1)
            {
                m_DicFilter_CountryType1[MallFilter_CountryType1.Japanese].Add(goods);
            }

            if (goods.Country == 2)
            {
                m_DicFilter_CountryType1[MallFilter_CountryType1.Korean].Add(goods);
            }

            //市场货物类型过滤
            ClientItemData itemData = goods.ItemData;
            // Not-for-sale goods are kept apart from the regular tabs, though the same bag checks
            // pick their sub-list. A not-for-sale expendable lands under Props here and never
            // under the recommend Gift list.
            if (goods.IsNotForSale)
            {
                m_DicFilter_NotForMale[MallFilter_NotForMale.All].Add(goods);
                if (itemData.IsSpecialByBag())
                {
                    m_DicFilter_NotForMale[MallFilter_NotForMale.Special].Add(goods);
                }
                else if (itemData.IsClothByBag())
                {
                    m_DicFilter_NotForMale[MallFilter_NotForMale.Clothing].Add(goods);
                }
                else if (itemData.IsJewelryByBag())
                {
                    m_DicFilter_NotForMale[MallFilter_NotForMale.Jewelry].Add(goods);
                }
                else if (itemData.IsExpandable())
                {
                    m_DicFilter_NotForMale[MallFilter_NotForMale.Props].Add(goods);
                }
            }
            else if (itemData.IsSpecialByBag())
            {
                m_DicFilter_Special[MallFilter_Special.All].Add(goods);
                // Rings and badges are always listed, while tracks and motions depend on feature
                // switches. A goods matching none of these sub-types stays only in All.
                if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Ring))
                {
                    m_DicFilter_Special[MallFilter_Special.Ring].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Badge))
                {
                    m_DicFilter_Special[MallFilter_Special.NameCard].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Track))
                {
                    // When the track feature is off, the goods is taken back out of All, so it
                    // appears in no special list at all. Remove drops the first matching entry in
                    // that list.
                    if (GameDefine.IsTrackOpen)
                    {
                        m_DicFilter_Special[MallFilter_Special.Track].Add(goods);
                    }
                    else
                    {
                        m_DicFilter_Special[MallFilter_Special.All].Remove(goods);
                    }
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Walk))
                {
                    // Walk, run and fly follow the same rule under the motion switch.
                    if (GameDefine.IsMotionOpen)
                    {
                        m_DicFilter_Special[MallFilter_Special.Walk].Add(goods);
                    }
                    else
                    {
                        m_DicFilter_Special[MallFilter_Special.All].Remove(goods);
                    }
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Run))
                {
                    if (GameDefine.IsMotionOpen)
                    {
                        m_DicFilter_Special[MallFilter_Special.Run].Add(goods);
                    }
                    else
                    {
                        m_DicFilter_Special[MallFilter_Special.All].Remove(goods);
                    }
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Motion_Fly))
                {
                    if (GameDefine.IsMotionOpen)
                    {
                        m_DicFilter_Special[MallFilter_Special.Fly].Add(goods);
                    }
                    else
                    {
                        m_DicFilter_Special[MallFilter_Special.All].Remove(goods);
                    }
                }
            }
            else if (itemData.IsClothByBag())
            {
                m_DicFilter_Clothing[MallFilter_Clothing.All].Add(goods);
                // Sub-types are checked in order and the first match wins. Three body types share
                // the Set list, and shoes and socks share one list.
                if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Hair))
                {
                    m_DicFilter_Clothing[MallFilter_Clothing.Hair].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Coat))
                {
                    m_DicFilter_Clothing[MallFilter_Clothing.Coat].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Pants))
                {
                    m_DicFilter_Clothing[MallFilter_Clothing.Pants].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.AllBody)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.UpBody)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.All))
                {
                    m_DicFilter_Clothing[MallFilter_Clothing.Set].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Shoes) || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Socks))
                {
                    m_DicFilter_Clothing[MallFilter_Clothing.ShoesAndSocks].Add(goods);
                }
            }
            else if (itemData.IsJewelryByBag())
            {
                m_DicFilter_Jewelry[MallFilter_Jewelry.All].Add(goods);
                // The Head, Body, Item and Vehicle groups are checked in this order, and the first
                // group that matches wins.
                if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Top)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftShoulder)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.RightShoulder)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Necklace)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Finish)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Face))
                {
                    m_DicFilter_Jewelry[MallFilter_Jewelry.Head].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftBangle)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.RightBangle)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.LeftHand)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.RightHand)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Gloves)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Leglet)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Skin)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_LeftHand)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Sp_RightHand))
                {
                    m_DicFilter_Jewelry[MallFilter_Jewelry.Body].Add(goods);
                    // A tail also shows under Item (Back), as the bag's filters show it under both.
                    if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail))
                    {
                        m_DicFilter_Jewelry[MallFilter_Jewelry.Item].Add(goods);
                    }
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Tail)
                    || itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Wing))
                {
                    m_DicFilter_Jewelry[MallFilter_Jewelry.Item].Add(goods);
                }
                else if (itemData.IsCloth3rdType_ByType(ItemCloth_3rdType.Vehicle))
                {
                    m_DicFilter_Jewelry[MallFilter_Jewelry.Vehicle].Add(goods);
                }
            }
            else if (itemData.IsExpandable())
            {
                // Gift expendables go only to the recommend Gift list and return early, so they
                // appear in no Props list, not even All.
                if (goods.IsShowGift)
                {
                    m_DicFilter_Recommend[MallFilter_Recommend.Gift].Add(goods);
                    return;
                }
                m_DicFilter_Props[MallFilter_Props.All].Add(goods);
                // Expendable sub-types are checked in order and the first match wins. A goods that
                // matches none of them stays only in All.
                if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Packet))
                {
                    m_DicFilter_Props[MallFilter_Props.Bag].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Material))
                {
                    m_DicFilter_Props[MallFilter_Props.Material].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritExp)
                    || itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritFood)
                    || itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.SpiritChip))
                {
                    m_DicFilter_Props[MallFilter_Props.Spirit].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Social) || itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Present))
                {
                    m_DicFilter_Props[MallFilter_Props.Social].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyCommon)
                    || itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.CurrencyOther)
                    || itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Other))
                {
                    m_DicFilter_Props[MallFilter_Props.Other].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyFood))
                {
                    m_DicFilter_Props[MallFilter_Props.BabyFood].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyLucky))
                {
                    m_DicFilter_Props[MallFilter_Props.BabyLucky].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyTool))
                {
                    m_DicFilter_Props[MallFilter_Props.BabyTool].Add(goods);
                }
                else if (itemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyGod))
                {
                    m_DicFilter_Props[MallFilter_Props.BabyGod].Add(goods);
                }
            }
        }

        /// <summary>
        /// Returns a new list, so callers can reorder it without touching the bucket. Min and Max
        /// give an empty list. Any other value keeps goods that match the sex, are shown, have the
        /// requested baby flag, are in sell time at the saved server time, belong to no country and
        /// are not baby gifts.
        /// </summary>
        public List<ClientGoodsData> GetRecommendGoods(MallFilter_Recommend type, Sex_Type sexType, bool baby = false)
        {
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type)
            {
                case MallFilter_Recommend.Min:
                case MallFilter_Recommend.Max:
                    break;
                default:
                    List<ClientGoodsData> originList = m_DicFilter_Recommend[type];
                    // The saved server time is read once, so the whole list is judged at the same
                    // instant.
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby)
                        {
                            if (type == MallFilter_Recommend.Gift && !originList[i].IsInSellTime(tServerTime))
                            {
                                continue;
                            }
                            // Baby gift goods are left out here; GetBabyGiftGoods returns them
                            // instead.
                            if (!originList[i].ItemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyGift) && originList[i].Country == 0 && originList[i].IsInSellTime(tServerTime))
                            {
                                tResult.Add(originList[i]);
                            }
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// 获取展示的宝宝礼品商城物品
        /// </summary>
        /// <returns>The baby gift goods.</returns>
        /// <param name="type">Type.</param>
        /// <param name="sexType">Sex type.</param>
        /// <param name="baby">If set to <c>true</c> baby.</param>
        public List<ClientGoodsData> GetBabyGiftGoods(MallFilter_Recommend type, Sex_Type sexType, bool baby = false)
        {
            // Applies the same sex, show, baby-flag and sell-time filter as GetRecommendGoods. It
            // keeps only baby gift goods and does not require Country to be 0.
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type)
            {
                case MallFilter_Recommend.Min:
                case MallFilter_Recommend.Max:
                    break;
                default:
                    List<ClientGoodsData> originList = m_DicFilter_Recommend[type];
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby)
                        {
                            if (type == MallFilter_Recommend.Gift && !originList[i].IsInSellTime(tServerTime))
                            {
                                continue;
                            }
                            if (originList[i].ItemData.IsExpendable2ndType_ByType(ItemExpendable_2ndType.BabyGift) && originList[i].IsInSellTime(tServerTime))
                            {
                                tResult.Add(originList[i]);
                            }
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// 获取国外礼包商品
        /// </summary>
        /// <returns>The country goods.</returns>
        /// <param name="type2">Type2.</param>
        /// <param name="type1">Type1.</param>
        /// <param name="sexType">Sex type.</param>
        /// <param name="baby">If set to <c>true</c> baby.</param>
        public List<ClientGoodsData> GetCountryGoods(MallFilter_CountryType2 type2, MallFilter_CountryType1 type1, Sex_Type sexType, bool baby = false)
        {
            // type2 picks the gift half or the normal half of the country list selected by type1.
            // Gift keeps goods flagged IsShowGift, Normal keeps the rest, and both also need sell
            // time and a Country equal to type1's integer value. Min and Max of type2 give an
            // empty list, and type1 must be a value InitData created a list for.
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type2)
            {
                case MallFilter_CountryType2.Min:
                case MallFilter_CountryType2.Max:
                    break;
                default:
                    List<ClientGoodsData> originList = m_DicFilter_CountryType1[type1];
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby &&
                            originList[i].Country == (int)type1)
                        {
                            if (type2 == MallFilter_CountryType2.Gift && originList[i].IsShowGift && originList[i].IsInSellTime(tServerTime))
                            {
                                tResult.Add(originList[i]);
                            }
                            if (type2 == MallFilter_CountryType2.Normal && !originList[i].IsShowGift && originList[i].IsInSellTime(tServerTime))
                            {
                                tResult.Add(originList[i]);
                            }
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// The category getters below all follow this shape. Min and Max give an empty new list.
        /// Any other value reads its bucket and keeps goods that fit the sex, are shown, have the
        /// requested baby flag, belong to no country and are in sell time. The result keeps bucket
        /// order; use SortGoodsByType to reorder it.
        /// </summary>
        public List<ClientGoodsData> GetClothingGoodsByType(MallFilter_Clothing type, Sex_Type sexType, bool baby = false)
        {
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type)
            {
                case MallFilter_Clothing.Min:
                case MallFilter_Clothing.Max:
                    break;
                default:
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;

                    List<ClientGoodsData> originList = m_DicFilter_Clothing[type];
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby &&
                            originList[i].Country == 0 && originList[i].IsInSellTime(tServerTime))
                        {
                            tResult.Add(originList[i]);
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// Jewelry tabs are filtered exactly like the clothing tabs. A tail is filed in both the
        /// Body and Item lists, so both tabs can show it.
        /// </summary>
        public List<ClientGoodsData> GetJewelryGoodsByType(MallFilter_Jewelry type, Sex_Type sexType, bool baby = false)
        {
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type)
            {
                case MallFilter_Jewelry.Min:
                case MallFilter_Jewelry.Max:
                    break;
                default:
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;

                    List<ClientGoodsData> originList = m_DicFilter_Jewelry[type];
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby &&
                            originList[i].Country == 0 && originList[i].IsInSellTime(tServerTime))
                        {
                            tResult.Add(originList[i]);
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// Props tabs; gift expendables never reach these lists, because AddInFilter sends them to
        /// the recommend Gift list.
        /// </summary>
        public List<ClientGoodsData> GetPropsGoodsByType(MallFilter_Props type, Sex_Type sexType, bool baby = false)
        {
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type)
            {
                case MallFilter_Props.Min:
                case MallFilter_Props.Max:
                    break;
                default:
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;

                    List<ClientGoodsData> originList = m_DicFilter_Props[type];
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby &&
                            originList[i].Country == 0 && originList[i].IsInSellTime(tServerTime))
                        {
                            tResult.Add(originList[i]);
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// Special tabs; tracks and motions appear here only if their feature switch was on during
        /// the sync that filed them.
        /// </summary>
        public List<ClientGoodsData> GetSpecialGoodsByType(MallFilter_Special type, Sex_Type sexType, bool baby = false)
        {
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type)
            {
                case MallFilter_Special.Min:
                case MallFilter_Special.Max:
                    break;
                default:
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;

                    List<ClientGoodsData> originList = m_DicFilter_Special[type];
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby &&
                            originList[i].Country == 0 && originList[i].IsInSellTime(tServerTime))
                        {
                            tResult.Add(originList[i]);
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// Not-for-sale tabs, with the same Country 0 and sell-time rules as the tabs for goods on
        /// sale.
        /// </summary>
        public List<ClientGoodsData> GetNotSaleGoodsByType(MallFilter_NotForMale type, Sex_Type sexType, bool baby = false)
        {
            List<ClientGoodsData> tResult = new List<ClientGoodsData>();

            switch (type)
            {
                case MallFilter_NotForMale.Min:
                case MallFilter_NotForMale.Max:
                    break;
                default:
                    uint tServerTime = (uint)ClientPlayer.Singleton.SavedServerTime;

                    List<ClientGoodsData> originList = m_DicFilter_NotForMale[type];
                    for (int i = 0, max = originList.Count; i < max; ++i)
                    {
                        if (originList[i].ItemData.ComparedToSex(sexType) && originList[i].IsShow && originList[i].ItemData.Isbaby == baby &&
                            originList[i].Country == 0 && originList[i].IsInSellTime(tServerTime))
                        {
                            tResult.Add(originList[i]);
                        }
                    }
                    break;
            }
            return tResult;
        }

        /// <summary>
        /// 商城物品按一定规则排序
        /// </summary>
        public void SortGoodsByType(ref List<ClientGoodsData> list, eMallGoodsSortType type)
        {
            // Sorts the caller's list in place and never reassigns the ref. List.Sort is not
            // stable, so goods that compare equal may swap places. CoinType and any value not
            // listed leave the list as it is.
            switch (type)
            {
                case eMallGoodsSortType.DefaultSort:
                    {
                        MallGoodsComparer comparer = new MallGoodsComparer();
                        list.Sort(comparer);
                        break;
                    }
                case eMallGoodsSortType.DiscountFirst:
                    {
                        MallGoodsComparerByDiscountFirst comparer = new MallGoodsComparerByDiscountFirst();
                        list.Sort(comparer);
                        break;
                    }
                case eMallGoodsSortType.GemFirst:
                    {
                        // Orders by the currency enum's value first, then by SortIndex within one
                        // currency.
                        Comparison<ClientGoodsData> comparison = (a, b) =>
                        {
                            if (a.CurrencyType != b.CurrencyType)
                            {
                                return a.CurrencyType.CompareTo(b.CurrencyType);
                            }

                            return a.SortIndex.CompareTo(b.SortIndex);
                        };
                        list.Sort(comparison);
                        break;
                    }
                case eMallGoodsSortType.PtFirst:
                    {
                        // Pt goods come first, other currencies follow in enum order, and
                        // SortIndex breaks ties. Example: a Pt goods with SortIndex 9 comes before
                        // a Gem goods with SortIndex 1.
                        Comparison<ClientGoodsData> comparison = (a, b) =>
                        {
                            if (a.CurrencyType != b.CurrencyType)
                            {
                                if (a.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
                                {
                                    return -1;
                                }
                                if (b.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
                                {
                                    return 1;
                                }
                                return a.CurrencyType.CompareTo(b.CurrencyType);
                            }

                            return a.SortIndex.CompareTo(b.SortIndex);
                        };
                        list.Sort(comparison);
                        break;
                    }
                case eMallGoodsSortType.GoldFirst:
                    {
                        // Same rule as PtFirst, with Gold moved to the front instead.
                        Comparison<ClientGoodsData> comparison = (a, b) =>
                        {
                            if (a.CurrencyType != b.CurrencyType)
                            {
                                if (a.CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
                                {
                                    return -1;
                                }
                                if (b.CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
                                {
                                    return 1;
                                }
                                return a.CurrencyType.CompareTo(b.CurrencyType);
                            }

                            return a.SortIndex.CompareTo(b.SortIndex);
                        };
                        list.Sort(comparison);
                        break;
                    }
                case eMallGoodsSortType.PriceHighToLow:
                    {
                        MallGoodsComparerByPriceHighToLow comparer = new MallGoodsComparerByPriceHighToLow();
                        list.Sort(comparer);
                        break;
                    }
                case eMallGoodsSortType.PriceLowToHigh:
                    {
                        MallGoodsComparerByPriceLowToHigh comparer = new MallGoodsComparerByPriceLowToHigh();
                        list.Sort(comparer);
                        break;
                    }
                case eMallGoodsSortType.ItemIsNew:
                    {
                        MallGoodsComparerByIsNew comparer = new MallGoodsComparerByIsNew();
                        list.Sort(comparer);
                        break;
                    }
                case eMallGoodsSortType.Populer:
                    {
                        // Three tiers: hot goods by SortIndex, then new goods by SortIndex, then
                        // the rest by currency and SortIndex. Example: a hot goods with SortIndex
                        // 50 comes before a new one with SortIndex 1, and two new goods compare by
                        // SortIndex alone even when their currencies differ.
                        Comparison<ClientGoodsData> comparison = (a, b) =>
                        {
                            if (a.IsHot != b.IsHot)
                            {
                                if (a.IsHot)
                                {
                                    return -1;
                                }
                                return 1;
                            }

                            // Both goods are hot at this point, so only SortIndex decides.
                            if (a.IsHot)
                            {
                                return a.SortIndex.CompareTo(b.SortIndex);
                            }

                            if (a.IsNew != b.IsNew)
                            {
                                if (a.IsNew)
                                {
                                    return -1;
                                }
                                return 1;
                            }

                            if (a.IsNew)
                            {
                                return a.SortIndex.CompareTo(b.SortIndex);
                            }

                            if (a.CurrencyType != b.CurrencyType)
                            {
                                return a.CurrencyType.CompareTo(b.CurrencyType);
                            }

                            return a.SortIndex.CompareTo(b.SortIndex);
                        };
                        list.Sort(comparison);
                        break;
                    }
                case eMallGoodsSortType.CoinType:
                default:
                    break;
            }
        }


        /// <summary>
        /// 通过国外选择中来匹配道具
        /// </summary>
        /// <param name="list"></param>
        public void CountryFindGoodsByName(ref List<ClientGoodsData> list, string name, Sex_Type sexType, uint countryIndex)
        {
            // Fills the caller's list from all synced goods rather than the buckets, so sell time
            // and the baby flag are not checked. The name test is a case-sensitive ordinal
            // substring match on the configured name. Goods with f_Type1 2 are skipped, and each
            // goods must belong to countryIndex or to no country.
            list.Clear();
            foreach (var item in m_DicAllGoods.Values)
            {
                if (item.IsShow && item.ItemData.ComparedToSex(sexType) && item.ItemData.ConfigData.f_Name.Contains(name) && item.ItemData.ConfigData.f_Type1 != 2)
                {
                    if (item.Country == countryIndex || item.Country == 0)
                    {
                        // Keeps f_Type1 1 with f_Type2 below 10, or f_Type1 0, in both cases only
                        // with f_AssignmentType below 4. Goods with any other f_Type1 are dropped.
                        if (item.ItemData.ConfigData.f_Type1 == 1 && item.ItemData.ConfigData.f_Type2 < 10 && item.ItemData.ConfigData.f_AssignmentType < 4)
                        {
                            list.Add(item);
                        }
                        else if (item.ItemData.ConfigData.f_Type1 == 0 && item.ItemData.ConfigData.f_AssignmentType < 4)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
            // Dictionary enumeration order is not defined, so this sort is what gives the result
            // its order.
            MallGoodsComparer comparer = new MallGoodsComparer();
            list.Sort(comparer);
        }


        /// <summary>
        /// 商城搜索名字
        /// </summary>
        /// <param name="list"></param>
        public void FindGoodsByName(ref List<ClientGoodsData> list, string name, Sex_Type sexType)
        {
            // Runs the same search as CountryFindGoodsByName, but only over goods with Country 0.
            list.Clear();
            foreach (var item in m_DicAllGoods.Values)
            {
                if (item.IsShow && item.ItemData.ComparedToSex(sexType) && item.ItemData.ConfigData.f_Name.Contains(name) && item.ItemData.ConfigData.f_Type1 != 2 && item.Country == 0)
                {
                    if (item.ItemData.ConfigData.f_Type1 == 1 && item.ItemData.ConfigData.f_Type2 < 10 && item.ItemData.ConfigData.f_AssignmentType < 4)
                    {
                        list.Add(item);
                    }
                    else if (item.ItemData.ConfigData.f_Type1 == 0 && item.ItemData.ConfigData.f_AssignmentType < 4)
                    {
                        list.Add(item);
                    }
                }
            }
            MallGoodsComparer comparer = new MallGoodsComparer();
            list.Sort(comparer);
        }

        /// <summary>
        /// 商城 宝宝栏公共搜索名字
        /// </summary>
        /// <param name="list"></param>
        public void FindBabyMallGoodsByName(ref List<ClientGoodsData> list, string name, Sex_Type sexType)
        {
            // Baby search: no country filter, keeping goods with f_Type1 2, or f_Type1 1 with
            // f_Type2 strictly between 10 and 15. The result is then sorted with the default
            // comparer.
            list.Clear();
            foreach (var item in m_DicAllGoods.Values)
            {
                if (item.IsShow && item.ItemData.ComparedToSex(sexType) && item.ItemData.ConfigData.f_Name.Contains(name))
                {
                    if (item.ItemData.ConfigData.f_Type1 == 2 || (item.ItemData.ConfigData.f_Type1 == 1 && item.ItemData.ConfigData.f_Type2 > 10 && item.ItemData.ConfigData.f_Type2 < 15))
                    {
                        list.Add(item);
                    }
                }
            }
            MallGoodsComparer comparer = new MallGoodsComparer();
            list.Sort(comparer);
        }


        #endregion


    }
}
