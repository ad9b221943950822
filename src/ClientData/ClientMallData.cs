/*
 * Models shop goods on the client. ClientGoodsData.Create copies one server MallData row, builds a
 * ClientItemData for its item ID, and turns each nonzero seven-day, thirty-day and permanent price
 * into a ClientGoodsPrices that precomputes its discounted and carnival prices. While the carnival
 * activity is open, CurrentPrice, IsDiscount and StrDiscount switch to the carnival figures, so
 * sorted order depends on that global flag at comparison time. The IComparer classes order goods
 * by show index, price, currency, discount or newness. The enum comparers hash by byte value for
 * hash-based collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
	public class CurrencyItem
	{
		public MallCurrencyType currencyType;
		public uint count;
	}

	/// <summary>
	/// This comparer and the enum comparers after it test equality directly and hash by the enum's
	/// byte value.
	/// </summary>
	public class MallCurrencyTypeEnumComplarer : IEqualityComparer<MallCurrencyType>
	{

		public bool Equals(MallCurrencyType x, MallCurrencyType y)
		{
			return x == y;
		}

		public int GetHashCode(MallCurrencyType x)
		{
			return (byte)x;
		}

	}


	public class MallFilterRecommendEnumComparer : IEqualityComparer<MallFilter_Recommend>
	{

		public bool Equals(MallFilter_Recommend x, MallFilter_Recommend y)
		{
			return x == y;
		}

		public int GetHashCode(MallFilter_Recommend x)
		{
			return (byte)x;
		}
	}

	public class MallFilterClothEnumComparer : IEqualityComparer<MallFilter_Clothing>
	{

		public bool Equals(MallFilter_Clothing x, MallFilter_Clothing y)
		{
			return x == y;
		}

		public int GetHashCode(MallFilter_Clothing x)
		{
			return (byte)x;
		}
	}

	public class MallFilterJewelryEnumComparer : IEqualityComparer<MallFilter_Jewelry>
	{

		public bool Equals(MallFilter_Jewelry x, MallFilter_Jewelry y)
		{
			return x == y;
		}

		public int GetHashCode(MallFilter_Jewelry x)
		{
			return (byte)x;
		}
	}

	public class MallFilterPropsEnumComparer : IEqualityComparer<MallFilter_Props>
	{

		public bool Equals(MallFilter_Props x, MallFilter_Props y)
		{
			return x == y;
		}

		public int GetHashCode(MallFilter_Props x)
		{
			return (byte)x;
		}
	}

	public class MallFilterEquipEnumComparer : IEqualityComparer<MallFilter_Special>
	{

		public bool Equals(MallFilter_Special x, MallFilter_Special y)
		{
			return x == y;
		}

		public int GetHashCode(MallFilter_Special x)
		{
			return (byte)x;
		}
	}

	public class MallFilterNotForMaleEnumComparer : IEqualityComparer<MallFilter_NotForMale>
	{

		public bool Equals(MallFilter_NotForMale x, MallFilter_NotForMale y)
		{
			return x == y;
		}

		public int GetHashCode(MallFilter_NotForMale x)
		{
			return (byte)x;
		}
	}

	public class ClientGoodsPrices : IComparable<ClientGoodsPrices>
	{
		private ePriceType m_PriceType;
		private MallCurrencyType m_CurrencyType = MallCurrencyType.MallCurrencyType_Gem;
		private uint m_OriginalPrice = 0;                   // 原价
		private uint m_CurrentPrice = 0;                   // 折扣价
		private uint m_CurrentCarnivalPrice = 0;					// 嘉年华特价

		public uint OriginalPrice
		{
			get { return m_OriginalPrice; }
		}

		public uint CurrentPrice
		{
			get
			{
				// Reads the global carnival flag on every access, so the same object reports a
				// different price when the carnival opens or closes.
				if (CSingleton<ClientActivity>.Singleton.CarnivalOpen)
				{
					return m_CurrentCarnivalPrice;
				}
				return m_CurrentPrice;
			}
		}

        public bool CanUsePt
        {
            get { return MallCurrencyType.MallCurrencyType_Pt == m_CurrencyType; }
        }

		public ePriceType PriceType
		{
			get { return m_PriceType; }
		}

		/// <summary>
		/// Discounts are percentages, and the carnival discount applies on top of the normal one.
		/// Example: price 200, discount 50 and carnival discount 50 give a current price of
		/// 200*50/100 = 100 and a carnival price of 200*(2500/10000) = 50. The float result is
		/// truncated by the uint cast.
		/// </summary>
		public static ClientGoodsPrices Create(uint price, ePriceType priceTpe, MallCurrencyType currency, byte discount, byte carnivalDiscount)
		{
			return new ClientGoodsPrices
			{
				m_OriginalPrice = price,
				m_PriceType = priceTpe,
				m_CurrencyType = currency,
				m_CurrentPrice = (uint)((price * discount) / 100.0f),
				m_CurrentCarnivalPrice = (uint)(price * ((discount * carnivalDiscount) / 10000.0f))
			};
		}

		public int CompareTo(ClientGoodsPrices a)
		{
			// The other object's type is compared against this one, so sorting puts higher
			// ePriceType values first.
			return a.m_PriceType.CompareTo(m_PriceType);
		}
	}

	public class ClientGoodsData
	{
		private uint m_nItemType;
		private ClientItemData m_ItemData;

		private byte m_nDiscount;						// 折扣
		private byte m_nCarnivalDiscount;           //嘉年华折扣
		private MallCurrencyType m_CurrencyType = MallCurrencyType.MallCurrencyType_Gem; 				// 货币类型

		private bool m_IsNew;                   // 是否是新道具
		private bool m_IsHot;					// 是否热卖商品
		private bool m_CanSend;					// 是否可赠送
		private bool m_IsNotForSale;				// 是否不可出售
		private bool m_IsShow;					// 是否显示
		private bool m_IsShowGift;				// 是否礼品标签显示

		/// <summary>
		/// Copied from the row's show index. Most comparers below use it as the last, ascending
		/// tie-break.
		/// </summary>
		public ushort SortIndex;					// 排序的位置

		public byte m_nCountry;

		private String m_StrDiscount = "";

		private List<ClientGoodsPrices> m_ListPrices;
		private Dictionary<ePriceType, ClientGoodsPrices> m_DicPrices;
		/// <summary>
		/// Holds the last tier added in Create: permanent if present, else thirty-day, else
		/// seven-day. It stays null when all three prices are 0.
		/// </summary>
		private ClientGoodsPrices m_HighestPrices;

		public uint m_OpenSellTime;
		public uint m_CloseSellTime;


		public List<ClientGoodsPrices> ListPrices { get { return m_ListPrices; } }

		/// <summary>
		/// The first nonzero tier in seven-day, thirty-day, permanent order. At least one price
		/// must be nonzero.
		/// </summary>
		public ClientGoodsPrices FirstPrice { get { return m_ListPrices[0]; } }
		public ClientGoodsPrices HighestPrices { get { return m_HighestPrices; } }


		public bool IsDiscount
		{
			get
			{
				// A discount of 100 means full price. With the carnival open, goods count as
				// discounted when either discount differs from 100.
				bool flag = !(m_nDiscount == 100);
				if (CSingleton<ClientActivity>.Singleton.CarnivalOpen)
				{
					return flag || !(m_nCarnivalDiscount == 100);
				}
				return flag;
			}
		}
		public string StrDiscount
		{
			get
			{
				// Shows the discount in tens. Example: 85 gives "8.5" and 80 gives "8". With the
				// carnival open and discounts 80 and 90, 7200/1000 gives "7.2". The cached field
				// is recomputed on every read.
				m_StrDiscount = (m_nDiscount / 10.0f).ToString("0.#");
				if (CSingleton<ClientActivity>.Singleton.CarnivalOpen)
				{
					m_StrDiscount = ((m_nDiscount * m_nCarnivalDiscount) / 1000.0f).ToString("0.#");
				}
				return m_StrDiscount;
			}
		}

		public uint ItemID
		{
			get { return m_nItemType; }
		}
		public ClientItemData ItemData
		{
			get { return m_ItemData; }
		}
		public bool IsNew
		{
			get { return m_IsNew; }
		}
		public bool IsHot
		{
			get { return m_IsHot; }
		}
		public bool IsNotForSale
		{
			get { return m_IsNotForSale; }
		}
		public bool CanGiveaway
		{
			get { return m_CanSend; }
		}

		public MallCurrencyType CurrencyType
		{
			get
			{
				return m_CurrencyType;
			}
		}
        public bool CanUsePt
        {
            get { return m_CurrencyType == MallCurrencyType.MallCurrencyType_Pt; }
        }

        public bool IsShow
        {
            get { return m_IsShow; }
        }

        public bool IsShowGift
        {
            get { return m_IsShowGift; }
        }

        public bool IsInSellTime(uint curTime)
        {
            // With an open time of 100 and a close time of 200, a time of 100 gives false, 150
            // gives true and 200 gives false. A close time of 0 means there is no end.
            return IsSellOpen(curTime) && !IsSoldOut(curTime);
        }

        public bool IsSellOpen(uint curTime)
        {
            return curTime > m_OpenSellTime;
        }

        public bool IsSoldOut(uint curTime)
        {
            if (m_CloseSellTime == 0)
            {
                return false;
            }
            return curTime >= m_CloseSellTime;
        }

        public bool IsLimitSell
        {
            get { return m_CloseSellTime != 0; }
        }

        public uint CloseSellTime
        {
            get
            {
                return m_CloseSellTime;
            }
        }

        public byte Country
        {
            get { return m_nCountry; }
        }

        public bool CheckSameItemID(uint id)
		{
			return false;
		}

		public ClientGoodsPrices GetGoodsPrices(ePriceType t)
		{
			// Returns null for a tier whose price was 0 in the source row.
			if (m_DicPrices.ContainsKey(t))
			{
				return m_DicPrices[t];
			}
			return null;
		}

		public ePriceType GetNextPriceType(ePriceType t)
		{
			// Cycles through the present tiers in list order and wraps to the first. A type not in
			// the list leaves the index at 0, so the second tier comes back, or the first when
			// only one exists. Example: with seven-day and permanent present, Permanent yields
			// SevenDay.
			ePriceType curType = t;
			int index = 0;
			for (int i = 0; i < m_ListPrices.Count; i++)
			{
				if (m_ListPrices[i].PriceType == curType)
				{
					index = i;
					break;
				}
			}
			index = index + 1;
			if (index >= m_ListPrices.Count)
			{
				index = 0;
			}
			return m_ListPrices[index].PriceType;
		}



		public static ClientGoodsData Create(MallData elem)
		{
			var data = new ClientGoodsData();

			data.m_nDiscount = elem.m_nDiscount;
			data.m_nCarnivalDiscount = elem.m_nCarnivalDiscount;
			data.m_nItemType = elem.m_nItemType;
			// Null when the item ID has no config row.
			data.m_ItemData = ClientItemData.CreateItem(data.m_nItemType);

			data.m_IsNew = elem.m_bNew;
			data.m_IsHot = elem.m_bHot;
			data.m_CanSend = elem.m_bCanSend;
			data.m_IsNotForSale = elem.m_bNonsale;
			data.m_IsShow = elem.m_bShow;
			data.m_IsShowGift = elem.m_nIsShowGift;
			data.m_CurrencyType = (MallCurrencyType)elem.m_nCurrency;
			data.SortIndex = elem.m_nShowIdx;
			data.m_nCountry = elem.m_nCountry;
			data.m_OpenSellTime = elem.m_nSellTime0;
			data.m_CloseSellTime = elem.m_nSellTime1;


			data.m_ListPrices = new List<ClientGoodsPrices>();
			data.m_DicPrices = new Dictionary<ePriceType, ClientGoodsPrices>();

			ClientGoodsPrices prices = null;
			// A zero price means the tier is not sold. Each added tier overwrites m_HighestPrices,
			// so the last one added wins.
			if (elem.m_nPrice1 != 0)
			{
				prices = ClientGoodsPrices.Create(elem.m_nPrice1, ePriceType.ePriceType_SevenDay, data.m_CurrencyType, elem.m_nDiscount, elem.m_nCarnivalDiscount);
				data.m_ListPrices.Add(prices);
				data.m_DicPrices.Add(ePriceType.ePriceType_SevenDay, prices);
				data.m_HighestPrices = prices;
			}
			if (elem.m_nPrice2 != 0)
			{
				prices = ClientGoodsPrices.Create(elem.m_nPrice2, ePriceType.ePriceType_ThirtyDay, data.m_CurrencyType, elem.m_nDiscount, elem.m_nCarnivalDiscount);
				data.m_ListPrices.Add(prices);
				data.m_DicPrices.Add(ePriceType.ePriceType_ThirtyDay, prices);
				data.m_HighestPrices = prices;
			}
			if (elem.m_nPrice3 != 0)
			{
				prices = ClientGoodsPrices.Create(elem.m_nPrice3, ePriceType.ePriceType_Permanent, data.m_CurrencyType, elem.m_nDiscount, elem.m_nCarnivalDiscount);
				data.m_ListPrices.Add(prices);
				data.m_DicPrices.Add(ePriceType.ePriceType_Permanent, prices);
				data.m_HighestPrices = prices;
			}

			return data;
		}
	}

	public class MallGoodsComparer : IComparer<ClientGoodsData>
	{

		public int Compare(ClientGoodsData a, ClientGoodsData b)
		{
			// Plain ascending order by show index.
			return a.SortIndex.CompareTo(b.SortIndex);
		}
	}

	public class MallGoodsComparerByPriceLowToHigh : IComparer<ClientGoodsData>
	{

		public int Compare(ClientGoodsData a, ClientGoodsData b)
		{
			// Compares the first tier's current price, which includes the carnival discount while
			// it is open. Equal prices fall back to the show index.
			int price = a.FirstPrice.CurrentPrice.CompareTo(b.FirstPrice.CurrentPrice);
			if (price != 0)
			{
				return price;
			}
			return a.SortIndex.CompareTo(b.SortIndex);
		}
	}

	public class MallGoodsComparerByPriceHighToLow : IComparer<ClientGoodsData>
	{

		public int Compare(ClientGoodsData a, ClientGoodsData b)
		{
			// The arguments are swapped to sort prices from high to low, while the tie-break stays
			// ascending.
			int price = b.FirstPrice.CurrentPrice.CompareTo(a.FirstPrice.CurrentPrice);
			if (price != 0)
			{
				return price;
			}
			return a.SortIndex.CompareTo(b.SortIndex);
		}
	}

    public class MallGoodsComparerByPtFirst : IComparer<ClientGoodsData>
    {

        public int Compare(ClientGoodsData a, ClientGoodsData b)
        {
            // Pt-currency goods come first. Ties return 0.
            if (a.CanUsePt != b.CanUsePt)
            {
                // When exactly one side accepts Pt, the side without it gets 1 and moves later.
                if (!a.CanUsePt)
                    return 1;
                return -1;
            }
            return 0; //直接显示目前排序后的值，如果是"价格从低到高"那这里就是价格最低的；"价格从高到低"就是最高的
        }
    }

	public class MallGoodsComparerByGoldFirst : IComparer<ClientGoodsData>
	{

		public int Compare(ClientGoodsData a, ClientGoodsData b)
		{
			if (a.CurrencyType != b.CurrencyType)
			{
				if (a.CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
				{
					// Gold comes before any other currency.
					return -1;
				}
				if (b.CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
				{
					return 1;
				}
				// Between two non-gold currencies, the order follows the enum values.
				return a.CurrencyType.CompareTo(b.CurrencyType);
			}
			else
			{
				// Equal currency compares the highest tier's original price, then the shop order.
				// Identical prices fall back to the shop order.
				if (a.HighestPrices.OriginalPrice != b.HighestPrices.OriginalPrice)
				{
					int price = a.HighestPrices.OriginalPrice.CompareTo(b.HighestPrices.OriginalPrice);
					if (price != 0)
					{
						return price;
					}
					return a.SortIndex.CompareTo(b.SortIndex);
				}
			}
			// Reached when the currencies match and the highest original prices are equal. It
			// needs HighestPrices on both sides, so each item needs at least one nonzero price.
			return a.SortIndex.CompareTo(b.SortIndex);
		}
	}

	public class MallGoodsComparerByGemFirst : IComparer<ClientGoodsData>
	{

		public int Compare(ClientGoodsData a, ClientGoodsData b)
		{
			// Within one currency among Gold, Pt and Gem, goods compare by the highest tier's
			// current price and then by show index. Mixed currencies fall back to enum order. When
			// a's currency is none of the three, -1 is returned whatever b is.
			if (a.CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
			{
				if (b.CurrencyType == MallCurrencyType.MallCurrencyType_Gold)
				{
					int price = a.HighestPrices.CurrentPrice.CompareTo(b.HighestPrices.CurrentPrice);
					if (price != 0)
					{
						return price;
					}
					return a.SortIndex.CompareTo(b.SortIndex);
				}
				else
				{
					return a.CurrencyType.CompareTo(b.CurrencyType);
				}
			}
            else if (a.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
            {
                if (b.CurrencyType == MallCurrencyType.MallCurrencyType_Pt)
                {
                    int price = a.HighestPrices.CurrentPrice.CompareTo(b.HighestPrices.CurrentPrice);
                    if (price != 0)
                    {
                        return price;
                    }
                    return a.SortIndex.CompareTo(b.SortIndex);
                }
                else
                {
                    return a.CurrencyType.CompareTo(b.CurrencyType);
                }
            }
            else if (a.CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
            {
                if (b.CurrencyType == MallCurrencyType.MallCurrencyType_Gem)
                {
                    int price = a.HighestPrices.CurrentPrice.CompareTo(b.HighestPrices.CurrentPrice);
                    if (price != 0)
                    {
                        return price;
                    }
                    return a.SortIndex.CompareTo(b.SortIndex);
                }
                else
                {
                    return a.CurrencyType.CompareTo(b.CurrencyType);
                }
            }

			return -1;
		}
	}


	public class MallGoodsComparerByDiscountFirst : IComparer<ClientGoodsData>
	{
		public int Compare(ClientGoodsData a, ClientGoodsData b)
		{
			// Discounted goods come first. IsDiscount depends on the carnival state, and ties keep
			// show-index order.
			if (a.IsDiscount != b.IsDiscount)
			{
				if (!a.IsDiscount)
					return 1;
				return -1;
			}
			return a.SortIndex.CompareTo(b.SortIndex);
		}
	}

	public class MallGoodsComparerByIsNew : IComparer<ClientGoodsData>
	{
		public int Compare(ClientGoodsData a, ClientGoodsData b)
		{
			// New goods come first. Ties keep the shop order.
			if (a.IsNew != b.IsNew)
			{
				if (!a.IsNew)
					return 1;
				return -1;
			}
			return a.SortIndex.CompareTo(b.SortIndex);
		}
	}
}
