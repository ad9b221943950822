using System;
using System.Collections.Generic;
using Modules.UI;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The mall's carts, one for each way of buying (the cart itself, a single buy, a quick buy,
    /// gifts, ...), and their totals. Points that the player lacks are paid in gems, one for one.
    /// </summary>
    public class ShoppingCartData : CSingleton<ShoppingCartData>
    {
        /// <summary>
        /// The currencies that a cart line shows a price in.
        /// </summary>
        private static readonly MallCurrencyType[] s_Currencies =
        {
            MallCurrencyType.MallCurrencyType_Gem, MallCurrencyType.MallCurrencyType_Pt, MallCurrencyType.MallCurrencyType_Gold,
        };

        private Dictionary<OpenShoppingCartType, List<ShoppingCart_Goods>> m_Carts = new Dictionary<OpenShoppingCartType, List<ShoppingCart_Goods>>();
        // The totals of the cart last calculated.
        private Dictionary<MallCurrencyType, uint> m_TotalPrice = new Dictionary<MallCurrencyType, uint>();

        public bool isExitByBuyAll;
        public event Action<OpenShoppingCartType, int> onChangeCount;

        public List<ShoppingCart_Goods> GetGoodsByType(OpenShoppingCartType type)
        {
            List<ShoppingCart_Goods> list;
            if (!m_Carts.TryGetValue(type, out list))
            {
                list = new List<ShoppingCart_Goods>();
                m_Carts.Add(type, list);
            }
            return list;
        }

        /// <summary>
        /// Adds goods to the player's own cart; the same goods at the same time limit is not added
        /// twice.
        /// </summary>
        public bool AddInShoppingCart(ClientGoodsData goods, ePriceType t)
        {
            return AddInCart(OpenShoppingCartType.OpenShoppingCart, goods, t);
        }

        /// <summary>
        /// Adds goods to the gift cart; goods that can't be given away are refused.
        /// </summary>
        public bool AddInSendShoppingCart(ClientGoodsData goods, ePriceType t)
        {
            if (!goods.CanGiveaway)
            {
                return false;
            }
            return AddInCart(OpenShoppingCartType.SendShoppingCart, goods, t);
        }

        private bool AddInCart(OpenShoppingCartType type, ClientGoodsData goods, ePriceType t)
        {
            List<ShoppingCart_Goods> list = GetGoodsByType(type);
            if (goods.GetGoodsPrices(t) == null || list.Exists(g => g.m_Goods.ItemID == goods.ItemID && g.m_PriceType == t))
            {
                return false;
            }
            list.Add(new ShoppingCart_Goods(goods, t));
            NotifyChange(type);
            return true;
        }

        public bool SetBuyData(ClientGoodsData goods, ePriceType t)
        {
            return SetOnly(OpenShoppingCartType.Buy, goods, t);
        }

        public bool SetSendData(ClientGoodsData goods, ePriceType t)
        {
            return goods.CanGiveaway && SetOnly(OpenShoppingCartType.Send, goods, t);
        }

        public bool SetQuickBuyData(ClientGoodsData goods, ePriceType t)
        {
            return SetOnly(OpenShoppingCartType.QuickBuy, goods, t);
        }

        /// <summary>
        /// A single buy holds one line: the goods at the asked time limit, or at its first one when
        /// the goods has no such price.
        /// </summary>
        private bool SetOnly(OpenShoppingCartType type, ClientGoodsData goods, ePriceType t)
        {
            if (goods == null || goods.ListPrices.Count == 0)
            {
                return false;
            }
            if (goods.GetGoodsPrices(t) == null)
            {
                t = goods.FirstPrice.PriceType;
            }
            List<ShoppingCart_Goods> list = GetGoodsByType(type);
            list.Clear();
            list.Add(new ShoppingCart_Goods(goods, t));
            NotifyChange(type);
            return true;
        }

        public void CleanData(OpenShoppingCartType type)
        {
            GetGoodsByType(type).Clear();
            NotifyChange(type);
        }

        public void RemoveOneGoodsData(OpenShoppingCartType type, ShoppingCart_Goods goods)
        {
            if (GetGoodsByType(type).Remove(goods))
            {
                NotifyChange(type);
            }
        }

        public void SetAllGoodsSelected(OpenShoppingCartType type, bool selected)
        {
            List<ShoppingCart_Goods> list = GetGoodsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].m_IsSelected = selected;
            }
        }

        public bool WhetherHaveOneGoodsSelected(OpenShoppingCartType type)
        {
            return GetGoodsByType(type).Exists(g => g.m_IsSelected);
        }

        /// <summary>
        /// Whether a ticked line is for the other sex than the wearer.
        /// </summary>
        public bool WhetherHaveDifferentSex(OpenShoppingCartType type, Sex_Type wearerSex)
        {
            return GetGoodsByType(type).Exists(g => g.m_IsSelected && !g.m_Goods.ItemData.ComparedToSex(wearerSex));
        }

        /// <summary>
        /// Whether the ticked lines hold goods for both sexes; else gives the one sex they need
        /// (Both when none needs one).
        /// </summary>
        public bool WhetherHaveDifferentSex(OpenShoppingCartType type, ref Sex_Type sex)
        {
            bool boy = WhetherHaveDifferentSex(type, Sex_Type.Girl);
            bool girl = WhetherHaveDifferentSex(type, Sex_Type.Boy);
            sex = boy ? Sex_Type.Boy : (girl ? Sex_Type.Girl : Sex_Type.Both);
            return boy && girl;
        }

        public bool WhetherCanSend(OpenShoppingCartType type)
        {
            return !GetGoodsByType(type).Exists(g => g.m_IsSelected && !g.m_Goods.CanGiveaway);
        }

        /// <summary>
        /// Prices each line (unit price of its time limit times its count, in its currency) and
        /// totals the ticked lines by currency. When buying for oneself, points beyond the ones
        /// the player has are added to the gems; a gift is paid as priced.
        /// </summary>
        public void CalculateAllPrice(OpenShoppingCartType type, bool isSend)
        {
            m_TotalPrice.Clear();
            for (int c = 0; c < s_Currencies.Length; c++)
            {
                m_TotalPrice[s_Currencies[c]] = 0;
            }
            List<ShoppingCart_Goods> list = GetGoodsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                ShoppingCart_Goods goods = list[i];
                ClientGoodsPrices prices = goods.m_Goods.GetGoodsPrices(goods.m_PriceType);
                uint price = prices != null ? prices.CurrentPrice * goods.m_BuyCount : 0;
                for (int c = 0; c < s_Currencies.Length; c++)
                {
                    goods.m_DicPrice[s_Currencies[c]] = goods.m_Goods.CurrencyType == s_Currencies[c] ? price : 0;
                }
                if (goods.m_IsSelected && m_TotalPrice.ContainsKey(goods.m_Goods.CurrencyType))
                {
                    m_TotalPrice[goods.m_Goods.CurrencyType] += price;
                }
            }
            if (!isSend)
            {
                uint havePt = CSingleton<ClientPlayer>.Singleton.GetCurrencyCount(MallCurrencyType.MallCurrencyType_Pt);
                uint needPt = m_TotalPrice[MallCurrencyType.MallCurrencyType_Pt];
                if (needPt > havePt)
                {
                    m_TotalPrice[MallCurrencyType.MallCurrencyType_Pt] = havePt;
                    m_TotalPrice[MallCurrencyType.MallCurrencyType_Gem] += needPt - havePt;
                }
            }
        }

        public uint GetTotalPriceByType(MallCurrencyType currency)
        {
            uint price;
            m_TotalPrice.TryGetValue(currency, out price);
            return price;
        }

        /// <summary>
        /// What the ticked lines of a cart cost in a currency as priced, before missing points are
        /// made up in gems.
        /// </summary>
        public uint GetOriginPriceByType(OpenShoppingCartType type, MallCurrencyType currency)
        {
            uint price = 0;
            List<ShoppingCart_Goods> list = GetGoodsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                uint linePrice;
                if (list[i].m_IsSelected && list[i].m_DicPrice.TryGetValue(currency, out linePrice))
                {
                    price += linePrice;
                }
            }
            return price;
        }

        private void NotifyChange(OpenShoppingCartType type)
        {
            if (onChangeCount != null)
            {
                onChangeCount(type, GetGoodsByType(type).Count);
            }
        }
    }
}
