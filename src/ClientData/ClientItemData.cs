/*
 * Wraps one item for the client. A CreateItem overload copies an owned bag item, a baby item, or
 * just an item ID with an optional count and expiry into the fields, and looks up the item's
 * config row by ID. Almost every query then reads that row. The first-type and second-type fields
 * decide whether the item is equipment or an expendable and which bag or slot group it falls into,
 * and the gene string is parsed on demand. Queries with a null guard return false, 0 or an empty
 * string when no row was found, while Isbaby, TypeName, ComparedToSex and GetTxIconName read the
 * row directly. The two comparers at the end hash enums by their byte value for hash-based
 * collections.
 */
using System;
using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
	public class ClientItemData
	{
		/// <summary>
		/// Instance ID from the server. It is 0 for objects built from an item ID alone, which is
		/// what IsOwn tests.
		/// </summary>
		private long m_nSingleID;          // ID
		private uint m_nItemID;              // 物品ID
		/// <summary>
		/// Defaults to 1 so an item made by CreateItem(nId) passes IsValid, which treats a count of
		/// 0 as invalid.
		/// </summary>
		private uint m_nCount = 1;              // 数量
		private int m_nExpiredTime;          // 过期时间，0表示长期有效，大于0是时间时间戳

		private bool m_bEquiped;             // 是否已装备

		public uint m_nAddCount;         // 获取物品时候的增加数量
		public int m_UpdateTime;
		public bool IsSelect = true;

		public string SpecialDropItemTip = null;

		/// <summary>
		/// Stays null when the item ID has no config row.
		/// </summary>
		private Item_t_item m_ConfigData = null;		// 物品配置数据

		public UnityGMClient.ItemDiscolor itemDiscolor { get; set; }
		public bool canDiscolor
		{
			// True when the discolor config table has a row for this item ID.
			get { return Config_t_discolor.Singleton.GetConfig(ItemID) != null; }
		}

		private bool m_IsShowCount = true;
		/// <summary>
		/// Returns the same object so the call can be chained onto a CreateItem call.
		/// </summary>
		public ClientItemData SetIsShowCount(bool _data)
		{
			m_IsShowCount = _data;
			return this;
		}

		public int ExpiredTime
		{
			get { return m_nExpiredTime; }
		}

		public bool IsShowCount
		{
			get { return m_IsShowCount; }
		}

		public bool Isbaby
		{
			get
			{
				// && binds tighter than ||, so the second-type range applies only to expendables:
				// BabyToy always qualifies, and Expendable qualifies with a second type of 11
				// through 15 or 17. The config row must exist, since it is read without a null
				// check.
				return m_ConfigData.f_Type1 == (byte)Item_1stType.BabyToy ||
					m_ConfigData.f_Type1 == (byte)Item_1stType.Expendable &&
					((m_ConfigData.f_Type2 >= 11 && m_ConfigData.f_Type2 <= 15) || m_ConfigData.f_Type2 == 17);
			}
		}
		public bool IsBingoNum
		{
			// Both bounds are exclusive, so IDs 6501 through 6599 qualify.
			get { return ItemID > 6500 && ItemID < 6600; }
		}

		public bool IsLimitTimeGift
		{
			get;
			private set;
		}

		/// <summary>
		/// The config lookup must come before the gift check, because IsExpendable2ndType_ByType
		/// reads m_ConfigData. The gift table is consulted only for owned Packet expendables, and a
		/// gift row with limit type 1 sets IsLimitTimeGift.
		/// </summary>
		public static ClientItemData CreateItem(Item item)
		{
			ClientItemData eldata = new ClientItemData();
			eldata.m_nSingleID = item.m_nID;
			eldata.m_nItemID = item.m_nType;
			eldata.m_nCount = item.m_nCount;
			eldata.m_nExpiredTime = item.m_nExpiredTime;
			eldata.m_bEquiped = item.m_bEquiped;
			eldata.m_UpdateTime = item.m_nUpdateTime;

			eldata.m_ConfigData = Config_t_item.Singleton.GetConfig(item.m_nType);

			if (eldata.m_nSingleID != 0 && eldata.IsExpendable2ndType_ByType(ItemExpendable_2ndType.Packet))
			{
				var packetData = Config_t_gift.Singleton.GetConfig(eldata.m_nItemID);
				if (packetData != null && packetData.f_LimitType == 1)
				{
					eldata.IsLimitTimeGift = true;
				}
			}

			return eldata;
		}
		/// <summary>
		/// The equipped flag is derived: the item counts as equipped when m_nEquipBabyID is
		/// nonzero. Update time, add count and IsLimitTimeGift keep their defaults.
		/// </summary>
		public static ClientItemData CreateItem(DBBabyItem babyItem)
		{
			return new ClientItemData
			{
				m_nSingleID = babyItem.m_nID,
				m_nItemID = babyItem.m_nType,
				m_nCount = babyItem.m_nCount,
				m_nExpiredTime = (int)babyItem.m_nExpiredTime,
				m_bEquiped = (babyItem.m_nEquipBabyID != 0),

				m_ConfigData = Config_t_item.Singleton.GetConfig(babyItem.m_nType)
			};
		}

		/// <summary>
		/// Returns null for an unknown ID. Otherwise it returns a non-owned item with SingleID 0,
		/// count 1 and expiry 0.
		/// </summary>
		public static ClientItemData CreateItem(uint nId)
		{
			ClientItemData eldata = null;

			Item_t_item row = Config_t_item.Singleton.GetConfig(nId);
			if (row == null)
			{
				return eldata;
			}

			eldata = new ClientItemData();
			eldata.m_ConfigData = row;
			eldata.m_nItemID = nId;

			return eldata;
		}


		/// <summary>
		/// Builds on CreateItem(nId) and then sets the count, so nId must have a config row for the
		/// returned object to exist.
		/// </summary>
		public static ClientItemData CreateItem(uint nId, uint count)
		{
			ClientItemData eldata = CreateItem(nId);
			eldata.m_nCount = count;

			return eldata;
		}

		/// <summary>
		/// Like the overload above, but it also sets the expiry value. Mail attachments pass their
		/// stored time through here.
		/// </summary>
		public static ClientItemData CreateItem(uint nId, uint count, int time)
		{
			ClientItemData eldata = CreateItem(nId);
			eldata.m_nCount = count;
			eldata.m_nExpiredTime = time;

			return eldata;
		}


		public uint GetMaxStackCount()
		{
			if (m_ConfigData != null)
			{
				return m_ConfigData.f_MaxStackCount;
			}

			return 0;
		}

		// 是否有效
		public bool IsValid()
		{
			// Both a config row and a nonzero count are required, so CreateItem(id, 0) yields an
			// invalid item.
			return m_ConfigData != null && m_nCount != 0;
		}

		public bool IsEquiped
		{
			get { return m_bEquiped; }
		}
		public void SetHaveEquiped(bool val)
		{
			m_bEquiped = val;
		}

		public string ColorName
		{
			get
			{
				if (m_ConfigData != null)
				{
					// Prefixes the name with the configured color code and appends the closing tag
					// "[-]".
					return (m_ConfigData.f_NameColor + m_ConfigData.f_Name + "[-]");
				}

				return "";
			}
		}

		public long SingleID
		{
			get { return m_nSingleID; }
		}

		public int UpdateTime
		{
			get { return m_UpdateTime; }
			set { m_UpdateTime = value; }
		}

		public bool IsOwn
		{
			get { return m_nSingleID != 0; }
		}

		public uint ItemID
		{
			get { return m_nItemID; }
		}

		public uint AddCount
		{
			get { return m_nAddCount; }
			set { m_nAddCount = value; }
		}


		public Item_t_item ConfigData
		{
			get { return m_ConfigData; }
		}

		public uint Count
		{
			get { return m_nCount; }
			set { m_nCount = value; }
		}

		public int MatureTimestamp
		{
			get { return m_nExpiredTime; }
		}

		public bool IsForever
		{
			get { return m_nExpiredTime == 0; }
		}

		public bool CanSell
		{
			get { return false; }
		}

		public bool CanUse
		{
			get
			{
				// Usable when the config has a non-empty link, when the item is a Packet
				// expendable, or when it is an Other expendable whose gene is one of four listed
				// genes. Each gene test parses the gene string again.
				return m_ConfigData != null && (!string.IsNullOrEmpty(m_ConfigData.f_Link)
				 || IsExpendable2ndType_ByType(ItemExpendable_2ndType.Packet)
				 || IsExpendableOther_ByGene(EGeneID.DanceGroupBuildItem)
				 || IsExpendableOther_ByGene(EGeneID.Title)
				 || IsExpendableOther_ByGene(EGeneID.SpiritId)
				 || IsExpendableOther_ByGene(EGeneID.AddBeautify));
			}
		}

		public bool CanRenew
		{
			get { return false; }
		}

		public bool NoResolve
		{
			// f_Decompose 0 gives NoResolve and 1 gives CanResolve. Any other value makes both
			// false, and so does a missing row.
			get { if (m_ConfigData != null) return m_ConfigData.f_Decompose == 0; return false; }
		}

		public bool CanResolve
		{
			get { if (m_ConfigData != null) return m_ConfigData.f_Decompose == 1; return false; }
		}

		public bool IsPresent
		{
			get { return IsExpendable2ndType_ByType(ItemExpendable_2ndType.Present); }
		}

		public MallCurrencyType SellCurrencyType
		{
			get { return MallCurrencyType.MallCurrencyType_Gold; }
		}


		// 是否可设置隐藏  不判断是否穿戴了被设置的装备
		public bool IsHideExpandable()
		{
			if (IsExpendable2ndType_ByType(ItemExpendable_2ndType.Hide) || IsExpendable2ndType_ByType(ItemExpendable_2ndType.Hide_Furniture))
			{
				return true;
			}
			return false;
		}

		public UseItemLimit_Type ItemLimitType
		{
			get { return UseItemLimit_Type.None; }
		}

		public string GetTxIconName(Sex_Type type)
		{
			// The sex argument is not used, and the config row is read without a null check.
			return ConfigData.f_IconName;
		}

		public bool ComparedToSex(Sex_Type type)
		{
			// A requirement of Both accepts any sex. Otherwise the requested sex must equal the
			// required one exactly.
			Sex_Type needType = (Sex_Type)m_ConfigData.f_SexNeed;
			if (needType == Sex_Type.Both)
			{
				return true;
			}
			else if (needType == type)
			{
				return true;
			}
			return false;
		}

		public string TypeName
		{
			get
			{
				var name = "";

				// Only Cloth and Expendable map to a localized name, and every other first type
				// yields an empty string.
				Item_1stType firstType = (Item_1stType)m_ConfigData.f_Type1;
				switch (firstType)
				{
					case Item_1stType.Cloth:
						name = Localization.Get("衣服");
						break;
					case Item_1stType.Expendable:
						name = Localization.Get("消耗品");
						break;
				}

				return name;
			}
		}

		public bool IsExpandable()
		{
			return m_ConfigData != null && m_ConfigData.f_Type1 == (int)Item_1stType.Expendable;
		}

		public bool IsEquip()
		{
			// Cloth and Jewelry both count as equipment. Each slot-group query below starts from
			// this test.
			return m_ConfigData != null && (m_ConfigData.f_Type1 == (int)Item_1stType.Cloth
					|| m_ConfigData.f_Type1 == (int)Item_1stType.Jewelry);
		}

		//消耗品2级分类
		public bool IsExpendable2ndType_ByType(ItemExpendable_2ndType type)
		{
			// IsExpandable checks for a config row first, so short-circuit evaluation keeps
			// f_Type2 from being read on null.
			return IsExpandable() && m_ConfigData.f_Type2 == (byte)type;
		}

		public bool IsExpendableOther_ByGene(EGeneID geneId)
		{
			// Gene tests apply only to expendables of second type Other.
			return IsExpendable2ndType_ByType(ItemExpendable_2ndType.Other) && GetGeneId() == geneId;
		}

		public EGeneID GetGeneId()
		{
			GeneData data = GetGeneData();
			if (data != null)
			{
				return data.geneId;
			}
			return EGeneID.None;
		}

		public GeneData GetGeneData()
		{
			// Splits the gene string on commas into gene ID, second type and per-add experience.
			// Empty entries are dropped before indexing, so "5,2,100" fills all three fields but
			// "5,,100" puts 100 into gene2rdType. A missing or unparsable field keeps GeneData's
			// default. Null is returned without a row or gene string, and GetGeneId maps that to
			// EGeneID.None.
			if (m_ConfigData != null && !string.IsNullOrEmpty(m_ConfigData.f_Gene))
			{
				GeneData data = new GeneData();

				string[] ps = m_ConfigData.f_Gene.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				int geneId = 0, perAddExp = 0, gene2rdType = 0;
				if (ps.Length > 0 && int.TryParse(ps[0], out geneId))
				{
					data.geneId = (EGeneID)geneId;
				}
				if (ps.Length > 1 && int.TryParse(ps[1], out gene2rdType))
				{
					data.gene2rdType = gene2rdType;
				}
				if (ps.Length > 2 && int.TryParse(ps[2], out perAddExp))
				{
					data.perAddExp = perAddExp;
				}

				return data;
			}
			return null;
		}

		public bool IsClothByBag()
		{
			bool flag = false;
			if (IsEquip())
			{
				// Treats the second type as a clothing slot. The nine listed slots count as
				// clothing.
				ItemCloth_3rdType type = (ItemCloth_3rdType)m_ConfigData.f_Type2;
				switch (type)
				{
					case ItemCloth_3rdType.Head:
					case ItemCloth_3rdType.Coat:
					case ItemCloth_3rdType.Pants:
					case ItemCloth_3rdType.AllBody:
					case ItemCloth_3rdType.UpBody:
					case ItemCloth_3rdType.All:
					case ItemCloth_3rdType.Shoes:
					case ItemCloth_3rdType.Socks:
					case ItemCloth_3rdType.ColorCloth:
						flag = true;
						break;
				}
			}

			return flag;
		}

		public bool IsJewelryByBag()
		{
			bool flag = false;
			if (IsEquip())
			{

				ItemCloth_3rdType type = (ItemCloth_3rdType)m_ConfigData.f_Type2;
				// The selection is inverted here: equipment counts as jewelry unless its slot is
				// one of the nine clothing slots or the six special slots. Vehicle is not listed,
				// so vehicles return true here.
				switch (type)
				{
					case ItemCloth_3rdType.Head:
					case ItemCloth_3rdType.Coat:
					case ItemCloth_3rdType.Pants:
					case ItemCloth_3rdType.AllBody:
					case ItemCloth_3rdType.UpBody:
					case ItemCloth_3rdType.All:
					case ItemCloth_3rdType.Shoes:
					case ItemCloth_3rdType.Socks:
					case ItemCloth_3rdType.Ring:
					case ItemCloth_3rdType.Badge:
					case ItemCloth_3rdType.ColorCloth:
					case ItemCloth_3rdType.Track:
					case ItemCloth_3rdType.Motion_Walk:
					case ItemCloth_3rdType.Motion_Run:
					case ItemCloth_3rdType.Motion_Fly:
						flag = false;
						break;
					default:
						flag = true;
						break;
				}
			}

			return flag;
		}


		public bool IsVehicle()
		{
			bool flag = false;
			if (IsEquip())
			{
				ItemCloth_3rdType type = (ItemCloth_3rdType)m_ConfigData.f_Type2;
				switch (type)
				{
					case ItemCloth_3rdType.Vehicle:
						flag = true;
						break;
				}
			}

			return flag;
		}

		public bool IsSpecialByBag()
		{
			bool flag = false;
			if (IsEquip())
			{
				ItemCloth_3rdType type = (ItemCloth_3rdType)m_ConfigData.f_Type2;
				switch (type)
				{
					case ItemCloth_3rdType.Ring:
					case ItemCloth_3rdType.Badge:
					case ItemCloth_3rdType.Track:
					case ItemCloth_3rdType.Motion_Walk:
					case ItemCloth_3rdType.Motion_Run:
					case ItemCloth_3rdType.Motion_Fly:
						flag = true;
						break;
				}
			}

			return flag;
		}

		public bool IsBabyTravelByBag()
		{
			bool flag = false;
			if (IsExpandable())
			{
				ItemExpendable_2ndType type = (ItemExpendable_2ndType)m_ConfigData.f_Type2;
				switch (type)
				{
					case ItemExpendable_2ndType.BabyFood:
					case ItemExpendable_2ndType.BabyGod:
					case ItemExpendable_2ndType.BabyLucky:
					case ItemExpendable_2ndType.BabyTool:
						flag = true;
						break;
				}
			}

			return flag;
		}

		public bool IsBabyNativeByBag()
		{
			bool flag = false;
			if (IsExpandable())
			{
				ItemExpendable_2ndType type = (ItemExpendable_2ndType)m_ConfigData.f_Type2;
				switch (type)
				{
					case ItemExpendable_2ndType.GirlBenFashin:
						flag = true;
						break;
				}
			}

			return flag;
		}


		/// <summary>
		/// For equipment the second type is the slot value. Anything else returns 0, including
		/// items without a config row.
		/// </summary>
		public ushort GetClothPos()
		{
			if (IsEquip())
			{
				return m_ConfigData.f_Type2;
			}
			return 0;
		}
		public bool IsCloth3rdType_ByType(ItemCloth_3rdType type)
		{
			return IsEquip() && m_ConfigData.f_Type2 == (byte)type;
		}
	}

	/// <summary>
	/// Compares the enum values directly and uses their byte value as the hash.
	/// </summary>
	public class ItemBagFilterMainEnumComparer : IEqualityComparer<ItemBagFilter_Main>
	{

		public bool Equals(ItemBagFilter_Main x, ItemBagFilter_Main y)
		{
			return x == y;
		}

		public int GetHashCode(ItemBagFilter_Main x)
		{
			return (byte)x;
		}
	}

	public class ItemClothEnumComparer : IEqualityComparer<ItemCloth_3rdType>
	{

		public bool Equals(ItemCloth_3rdType x, ItemCloth_3rdType y)
		{
			return x == y;
		}

		public int GetHashCode(ItemCloth_3rdType x)
		{
			return (byte)x;
		}
	}

}
