// A stand-in for the game's server (see GameServer.cs): the mall, the bag and the items.
using System.Collections.Generic;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;

namespace GameServer
{
    public partial class GameServer
    {
        public const uint Code_NotEnoughMoney = 9;
        public const uint Code_NoSuchGoods = 10;
        public const uint Code_NoSuchItem = 11;
        public const uint Code_NoSuchRole = 12;

        // The role's money and items when it is made: enough for a few goods, short of the dearest.
        public const uint StartPt = 1000;
        public const uint StartGold = 500;
        public const uint StartGem = 100;

        /// <summary>
        /// The mall's goods, each with a t_item row (plain made-up values): the item, its currency,
        /// the 7-day, 30-day and permanent prices (0: none), whether it is shown as a gift (the
        /// mall's gift tab), new (the gift pack, one of t_quest_condition's items: the world's
        /// new-goods egg), whether it can be sent to another role, and whether it is hot (for the
        /// first tab; all but the ring). All are at full price and on sale from now on.
        /// </summary>
        static readonly MallData[] Goods =
        {
            Good(101, MallCurrencyType.MallCurrencyType_Pt, 100, 0, 300, false, false, true),    // a coat
            Good(102, MallCurrencyType.MallCurrencyType_Pt, 0, 0, 200, false, false, true),      // trousers
            Good(103, MallCurrencyType.MallCurrencyType_Pt, 0, 0, 2000, false, false, false),    // a dress, the dearest
            Good(94, MallCurrencyType.MallCurrencyType_Gold, 0, 0, 10, false, false, false),     // the aquarium's fish food
            Good(201, MallCurrencyType.MallCurrencyType_Gold, 0, 0, 20, false, false, false),    // a material
            Good(2, MallCurrencyType.MallCurrencyType_Gem, 0, 0, 30, true, true, true),          // a gift pack
            Good(105, MallCurrencyType.MallCurrencyType_Pt, 0, 0, 300, false, false, false, false), // a diamond ring, under the rings only, which a wedding room asks for
        };

        /// <summary>The items the role starts with: a gift pack, a hairstyle (and another for 7 days)
        /// and materials.</summary>
        static readonly uint[,] StartItems = { { 2, 1 }, { 104, 1 }, { 201, 4 } };
        const uint StartTimedItem = 104;
        const int Day = 24 * 3600;

        /// <summary>What a gift pack holds, as its t_gift row's rewards name it.</summary>
        static readonly Dictionary<uint, uint[,]> GiftContents = new Dictionary<uint, uint[,]>
        {
            { 2, new uint[,] { { 94, 5 }, { 201, 2 } } },
        };

        /// <summary>The gold a lasting item resolves into, as its t_item row's decompose product
        /// names it; one that expires gives 1, as the client counts it.</summary>
        static readonly Dictionary<uint, uint> DecomposeGold = new Dictionary<uint, uint>
        {
            { 104, 30 },
        };

        /// <summary>The recipes, as t_synthetise's rows name them: the product, the material and its count.</summary>
        static readonly Dictionary<uint, uint[]> Recipes = new Dictionary<uint, uint[]>
        {
            { 1, new uint[] { 202, 201, 2 } },
        };

        /// <summary>The star shop's exchanges, as t_wish_pool_exchange's rows name them: the item given,
        /// the material (the wishing well's gift, item 601) and its count. Each is taken once.</summary>
        static readonly Dictionary<uint, uint[]> StarExchanges = new Dictionary<uint, uint[]>
        {
            { 1, new uint[] { 602, 601, 1 } },
            { 2, new uint[] { 603, 601, 5 } },
        };

        public partial class Role
        {
            public readonly HashSet<uint> StarExchangesTaken = new HashSet<uint>();
            public bool ItemsGiven;
            public ClothGroupInfo Outfit = new ClothGroupInfo();
        }

        static MallData Good(uint item, MallCurrencyType currency, uint price7, uint price30, uint priceForever, bool gift, bool isNew, bool canSend, bool hot = true)
        {
            return new MallData
            {
                m_nItemType = item,
                m_nCurrency = (byte)currency,
                m_nPrice1 = price7,
                m_nPrice2 = price30,
                m_nPrice3 = priceForever,
                m_nDiscount = 100,
                m_nCarnivalDiscount = 100,
                m_bHot = hot,
                m_bShow = true,
                m_nIsShowGift = gift,
                m_bNew = isNew,
                m_bCanSend = canSend,
            };
        }

        partial void RegisterItems()
        {
            OnRoleData(PushItemsAndGoods);
            On<GameMsg_C2S_Mall_Buy>(GameMsgType.MSG_C2S_Mall_Buy, GameMsg_C2S_Mall_Buy.CreateMsg, MallBuy);
            On<GameMsg_C2S_Mall_Send>(GameMsgType.MSG_C2S_Mall_Send, GameMsg_C2S_Mall_Send.CreateMsg, MallSend);
            On<GameMsg_C2S_Item_Use>(GameMsgType.MSG_C2S_Item_Use, GameMsg_C2S_Item_Use.CreateMsg, UseItems);
            On<GameMsg_C2S_Item_Decompose>(GameMsgType.MSG_C2S_Item_Decompose, GameMsg_C2S_Item_Decompose.CreateMsg, DecomposeItems);
            On<GameMsg_C2S_SynthetiseItem>(GameMsgType.MSG_C2S_SynthetiseItem, GameMsg_C2S_SynthetiseItem.CreateMsg, Synthetise);
            On<GameMsg_C2S_WishingWellExchange>(GameMsgType.MSG_C2S_WishingWellExchange, GameMsg_C2S_WishingWellExchange.CreateMsg, StarExchange);
            On<GameMsg_C2S_UpdateClothGroup>(GameMsgType.MSG_C2S_UpdateClothGroup, GameMsg_C2S_UpdateClothGroup.CreateMsg, (session, request) =>
            {
                session.Role.Outfit = new ClothGroupInfo { m_nGroupID = request.m_nGroupID, m_mapCloths = request.m_mapCloths };
                // The items of the saved outfit are worn, the others not, before the answer (the
                // client's outfit takes its items from the bag as the answer comes).
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                foreach (Item item in session.Role.Items)
                {
                    if (item.m_bEquiped != request.m_mapCloths.ContainsValue(item.m_nID))
                    {
                        item.m_bEquiped = !item.m_bEquiped;
                        update.m_setUpdate.Add(item);
                    }
                }
                Send(session, update);
                Send(session, new GameMsg_S2C_UpdateClothGroupRes());
            });
        }

        /// <summary>
        /// What the client keeps of the role's things from the server's pushes: the role's outfit,
        /// no gifts, the mall's goods, the items (a new role first gets its starting money and
        /// items) and the money.
        /// </summary>
        private void PushItemsAndGoods(Session session, Role role)
        {
            if (!role.ItemsGiven)
            {
                role.ItemsGiven = true;
                role.Pt += StartPt;
                role.Gold += StartGold;
                role.Gem += StartGem;
                for (int i = 0; i < StartItems.GetLength(0); i++)
                {
                    AddItem(role, StartItems[i, 0], StartItems[i, 1], new GameMsg_S2C_Item_Update());
                }
                AddTimedItem(role, StartTimedItem, 7 * Day, new GameMsg_S2C_Item_Update());
            }
            GameMsg_S2C_SyncClothGroup groups = new GameMsg_S2C_SyncClothGroup();
            groups.m_nCurGroupID = role.Outfit.m_nGroupID;
            groups.m_listGroup.Add(role.Outfit);
            Send(session, groups);
            Send(session, new GameMSG_S2C_PushPresentInfo());
            GameMsg_S2C_Mall_Sync goods = new GameMsg_S2C_Mall_Sync();
            goods.m_listData.AddRange(Goods);
            Send(session, goods);
            GameMsg_S2C_Item_Sync items = new GameMsg_S2C_Item_Sync();
            items.m_listItems.AddRange(role.Items);
            Send(session, items);
            PushMoney(session);
        }

        static MallData GoodsOf(uint item)
        {
            return System.Array.Find(Goods, g => g.m_nItemType == item);
        }

        /// <summary>
        /// The cost of the goods in the request, by currency, from the mall's own prices; null when
        /// one is not sold or has no price of that type.
        /// </summary>
        static Dictionary<MallCurrencyType, uint> CostOf(List<BuyItem> items)
        {
            Dictionary<MallCurrencyType, uint> cost = new Dictionary<MallCurrencyType, uint>();
            foreach (BuyItem item in items)
            {
                MallData goods = GoodsOf(item.m_nItemType);
                uint price = goods == null ? 0 : item.m_nPriceType == (byte)ePriceType.ePriceType_SevenDay ? goods.m_nPrice1
                    : item.m_nPriceType == (byte)ePriceType.ePriceType_ThirtyDay ? goods.m_nPrice2
                    : item.m_nPriceType == (byte)ePriceType.ePriceType_Permanent ? goods.m_nPrice3 : 0;
                if (price == 0 || item.m_nCount == 0)
                {
                    return null;
                }
                MallCurrencyType currency = (MallCurrencyType)goods.m_nCurrency;
                uint sum;
                cost.TryGetValue(currency, out sum);
                cost[currency] = sum + price * item.m_nCount;
            }
            return cost;
        }

        /// <summary>
        /// Takes the goods' cost from the role's money, all or nothing; the code of the refusal, or
        /// Code_OK.
        /// </summary>
        private uint Pay(Role role, List<BuyItem> items)
        {
            Dictionary<MallCurrencyType, uint> cost = CostOf(items);
            if (cost == null)
            {
                return Code_NoSuchGoods;
            }
            uint pt = role.Pt, gold = role.Gold, gem = role.Gem;
            foreach (KeyValuePair<MallCurrencyType, uint> pair in cost)
            {
                // Points beyond the role's are paid in gems, as the client's cart totals them.
                uint price = pair.Value;
                if (pair.Key == MallCurrencyType.MallCurrencyType_Pt && role.Pt < price && Spend(role, MallCurrencyType.MallCurrencyType_Gem, price - role.Pt))
                {
                    price = role.Pt;
                }
                if (!Spend(role, pair.Key, price))
                {
                    role.Pt = pt;
                    role.Gold = gold;
                    role.Gem = gem;
                    return Code_NotEnoughMoney;
                }
            }
            return Code_OK;
        }

        /// <summary>Goods bought for 7 or 30 days are a stack of their own that expires.</summary>
        private void AddBought(Role role, BuyItem item, GameMsg_S2C_Item_Update update)
        {
            if (item.m_nPriceType == (byte)ePriceType.ePriceType_Permanent)
            {
                AddItem(role, item.m_nItemType, item.m_nCount, update);
            }
            else
            {
                AddTimedItem(role, item.m_nItemType, (item.m_nPriceType == (byte)ePriceType.ePriceType_SevenDay ? 7 : 30) * Day * (int)item.m_nCount, update);
            }
        }

        private void AddTimedItem(Role role, uint type, int seconds, GameMsg_S2C_Item_Update update)
        {
            Item item = new Item { m_nID = m_nNextItemID++, m_nType = type, m_nCount = 1, m_nExpiredTime = ServerTime() + seconds, m_nUpdateTime = ServerTime() };
            role.Items.Add(item);
            update.m_setUpdate.Add(item);
        }

        private void MallBuy(Session session, GameMsg_C2S_Mall_Buy request)
        {
            GameMsg_S2C_Mall_BuyRes res = new GameMsg_S2C_Mall_BuyRes();
            res.m_nBuyType = (byte)request.m_nBuyType;
            res.m_nMsgCode = Pay(session.Role, request.m_listItems);
            if (res.m_nMsgCode == Code_OK)
            {
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                foreach (BuyItem item in request.m_listItems)
                {
                    AddBought(session.Role, item, update);
                }
                Send(session, update);
                PushMoney(session);
            }
            Send(session, res);
        }

        /// <summary>Goods bought for another role go to its bag.</summary>
        private void MallSend(Session session, GameMsg_C2S_Mall_Send request)
        {
            GameMsg_S2C_Mall_SendRes res = new GameMsg_S2C_Mall_SendRes();
            Role target = RoleOf(request.m_nTargetRoleID);
            res.m_nMsgCode = target == null ? Code_NoSuchRole : Pay(session.Role, request.m_listItems);
            if (res.m_nMsgCode == Code_OK)
            {
                GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
                foreach (BuyItem item in request.m_listItems)
                {
                    AddBought(target, item, update);
                }
                SendTo(target.RoleID, update);
                PushMoney(session);
            }
            Send(session, res);
        }

        /// <summary>Using items takes them; a gift pack gives what it holds, which the client shows.</summary>
        private void UseItems(Session session, GameMsg_C2S_Item_Use request)
        {
            GameMsg_S2C_Item_UseRes res = new GameMsg_S2C_Item_UseRes();
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            GameMsg_S2C_Item_OpenGiftRes opened = new GameMsg_S2C_Item_OpenGiftRes();
            foreach (KeyValuePair<long, byte> use in request.m_mapUseItem)
            {
                Item item = session.Role.Items.Find(i => i.m_nID == use.Key);
                uint type = item == null ? 0 : item.m_nType;
                if (!TakeItem(session.Role, use.Key, use.Value, update))
                {
                    res.m_nMsgCode = Code_NoSuchItem;
                    continue;
                }
                uint[,] contents;
                if (GiftContents.TryGetValue(type, out contents))
                {
                    for (int i = 0; i < contents.GetLength(0); i++)
                    {
                        AddItem(session.Role, contents[i, 0], contents[i, 1] * use.Value, update);
                        opened.m_listItems.Add(new RewardItemElem { m_nItemID = contents[i, 0], m_nCount = contents[i, 1] * use.Value });
                    }
                }
            }
            Send(session, update);
            Send(session, res);
            if (opened.m_listItems.Count > 0)
            {
                Send(session, opened);
            }
        }

        private void DecomposeItems(Session session, GameMsg_C2S_Item_Decompose request)
        {
            GameMsg_S2C_Item_DecomposeRes res = new GameMsg_S2C_Item_DecomposeRes();
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            foreach (KeyValuePair<long, byte> item in request.m_mapItems)
            {
                Item held = session.Role.Items.Find(i => i.m_nID == item.Key);
                uint gold;
                if (held == null || !DecomposeGold.TryGetValue(held.m_nType, out gold) || !TakeItem(session.Role, item.Key, item.Value, update))
                {
                    res.m_nMsgCode = Code_NoSuchItem;
                    continue;
                }
                session.Role.Gold += (held.m_nExpiredTime == 0 ? gold : 1) * item.Value;
            }
            Send(session, update);
            PushMoney(session);
            Send(session, res);
        }

        private void Synthetise(Session session, GameMsg_C2S_SynthetiseItem request)
        {
            GameMsg_S2C_SynthetiseItemRes res = new GameMsg_S2C_SynthetiseItemRes();
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            uint[] recipe;
            Item material = null;
            if (Recipes.TryGetValue(request.m_nFormulaID, out recipe))
            {
                material = session.Role.Items.Find(i => i.m_nType == recipe[1]);
            }
            if (material == null || !TakeItem(session.Role, material.m_nID, recipe[2] * request.m_nCount, update))
            {
                res.m_nResult = Code_NoSuchItem;
            }
            else
            {
                AddItem(session.Role, recipe[0], request.m_nCount, update);
                Send(session, update);
            }
            Send(session, res);
        }

        /// <summary>
        /// The star shop's exchanges in the wishing well's info, each with the times it was taken;
        /// the shop is not refreshed (no refresh left, its price 10 gold).
        /// </summary>
        private void OfferStarExchanges(Role role, GameMsg_S2C_GetWishingWellInfoRes info)
        {
            foreach (uint id in StarExchanges.Keys)
            {
                info.m_listExchange.Add(new WishExchangeData { m_nExchangeID = id, m_nCount = role.StarExchangesTaken.Contains(id) ? 1u : 0u });
            }
            info.m_listRefreshPrice.Add(10);
            info.m_nRefreshCurrency = (byte)MallCurrencyType.MallCurrencyType_Gold;
        }

        /// <summary>An exchange not yet taken gives its item for its material.</summary>
        private void StarExchange(Session session, GameMsg_C2S_WishingWellExchange request)
        {
            GameMsg_S2C_WishingWellExchangeRes res = new GameMsg_S2C_WishingWellExchangeRes();
            res.m_nExchangeID = request.m_nExchangeID;
            GameMsg_S2C_Item_Update update = new GameMsg_S2C_Item_Update();
            uint[] exchange;
            Item material = null;
            if (!StarExchanges.TryGetValue(request.m_nExchangeID, out exchange) || session.Role.StarExchangesTaken.Contains(request.m_nExchangeID))
            {
                res.m_nMsgCode = Code_NoSuchGoods;
            }
            else if ((material = session.Role.Items.Find(i => i.m_nType == exchange[1])) == null || !TakeItem(session.Role, material.m_nID, exchange[2], update))
            {
                res.m_nMsgCode = Code_NoSuchItem;
            }
            else
            {
                session.Role.StarExchangesTaken.Add(request.m_nExchangeID);
                AddItem(session.Role, exchange[0], 1, update);
                Send(session, update);
            }
            Send(session, res);
        }
    }
}
