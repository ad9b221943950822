/*
 * Describes wish pools. Each Item_t_wish_pool row carries raw table strings and parses some of
 * them on demand into runtime caches: the probability-boost schedule, the first-drop display IDs
 * and the up/down time range. Config_t_wish_pool indexes all rows by f_WishPoolID and splits the
 * open pools into two ordered lists by f_WishPoolType. Every cache is filled on its first read, so
 * Array must already hold the loaded rows; Singleton is set in the load callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using System;
using ClientData;
using UnityGMClient.Network;

[Serializable]
public class Item_t_wish_pool
{
    /// <summary>
    /// Runtime caches parsed from the string fields below; they are kept out of serialization and
    /// filled on first use.
    /// </summary>
    [NonSerialized]
    TimeSpan[] timeInterval;
    [NonSerialized]
    int[] timeDays;
    [NonSerialized]
    TimeSpan[] beginTime;
    [NonSerialized]
    TimeSpan[] endTime;
	
    [NonSerialized]
    List<uint> firstDisplayMaleList;
    [NonSerialized]
    List<uint> firstDisplayFemaleList;
	
	public uint f_WishPoolID;
	public string f_ThemeName_old;						//心愿池显示名称Items[参考id_506992]
	public byte f_IsOpen;								//该心愿池是否开启[0不开启，1开启]
	public byte f_DefaultTheme;							//0不默认选中，1默认选中
	public byte f_WishPoolType;							//心愿池显示类型[0角色选择，1精灵选择]
	public string f_TargetMaleID;						//定向值男性Items[30000,11,1]
	public string f_RandomTimesMale;					//定向值男性随机[15,15|10,30|5|0,50](14次出随机概率；24次出随机概率；34次概率；抽100次)
	public string f_RoutineDropMaleID;					//男性常规出现精灵（仙子）
	public uint f_FreeDropMaleID;						//免费掉落的精灵Id(Npc.Id)，当[Npc.Id = t_NpcDetailed.Npc]
	public string f_TargetFemaleID;						//定向值女性Items[10000,1,2]
	public string f_RandomTimesFemale;					//定向值女性随机[15,15|10,30|5|0,50]
	public string f_RoutineDropFemaleID;				//女性常规出现精灵（精灵）
	public uint f_FreeDropFemaleID;						//免费掉落的精灵Id(Npc.Id)，当[Npc.Id = t_NpcDetailed.Npc]
	public string f_BroadcastMaleID;					//需要播报的男性精灵Items[30000,11,1]
	public string f_SpecialDisplayMaleID;				//幸运掉落的男性精灵(包括首次掉落) items
	public string f_BroadcastFemaleID;					//需要播报的女性精灵Items[10000,50,2]
	public string f_SpecialDisplayFemaleID;				//幸运掉落的女性精灵(包括首次掉落) items
	public string f_LuckyDrawTimesMale;					//幸运抽取男性精灵随机[15,15|10,30|5|0,50]
	public string f_LuckyDrawRewardMaleID;				//幸运抽取男性精灵奖励[40002,3,1]
	public string f_LuckyDrawTimesFemale;				//幸运抽取女性精灵随机[15,15|10,30|5|0,50]
	public string f_LuckyDrawRewardFemaleID;			//幸运抽取女性精灵奖励[40002,3,1]
	public string f_OpenTimePeriod;						//开启时间段时分秒（多时间段）
	public ushort f_CoverageType;						//提升概率类型[0不开启，1周几（1-7），2日期]
	public string f_CoverageDate;						//提升概率的时间，周几，2021/5/10 | 2021/5/12
	public string f_ChangeMaleID;						//男性你抽中的即将转化为（精灵）
	public string f_ChangeFemaleID;						//女性你抽中的即将转化为（精灵）
	public string f_FirstDisplayMaleID;					//男性首次掉落必出精灵
	public string f_FirstDisplayFemaleID;				//女性首次掉落必出精灵
	public string f_UpTime;								//提升概率时间（秒）
	public string f_DownTime;							//降低概率时间（秒）
	public string f_Records;							//交换准则


	// 检查是否在提升概率时间段
	public bool IsInUpProbabilityTime(int nowTime)
	{
		// Returns false at once when f_CoverageType is 0; otherwise it parses the table strings on
		// the first call and checks both a day condition and a time-of-day window. Example for
		// type 1: f_CoverageDate "6|7" and f_OpenTimePeriod "10:00:00,12:00:00" at Sunday 11:30
		// give weekday 7, which is listed, and 11:30 lies in [10:00, 12:00), so the result is
		// true.
		bool result = false;
		if (f_CoverageType != 0)
		{
			InitUpProbabilityTimeData();
			DateTime dt = CommonFunc.ConvertIntDateTime(nowTime);
			// 每周几
			if (f_CoverageType == 1)
			{
				bool isInDay = false;
				// Converts DayOfWeek to the table's numbering by turning Sunday's 0 into 7.
				int wday = dt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)dt.DayOfWeek;
				for (int i = 0; i < timeDays.Length; i++)
				{
					if (timeDays[i] == wday)
					{
						isInDay = true;
						break;
					}
				}
				if (isInDay)
				{
					// Only hours, minutes and seconds are compared; each window includes its begin
					// time and excludes its end time.
					TimeSpan now = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
					for (int i = 0; i < beginTime.Length; i++)
					{
						if (now >= beginTime[i] && now < endTime[i])
						{
							result = true;
							break;
						}
					}
				}
			}
			// 某天,起止
			else if (f_CoverageType == 2)
			{
				// Type 2 compares nowTime directly with the first two timeDays values, giving the
				// half-open range [first, second); entries after the second are ignored, and fewer
				// than two leave the result false.
				if (timeDays.Length >= 2 && nowTime >= timeDays[0] && nowTime < timeDays[1])
				{
					TimeSpan now = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
					for (int i = 0; i < beginTime.Length; i++)
					{
						if (now >= beginTime[i] && now < endTime[i])
						{
							result = true;
							break;
						}
					}
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Runs only while beginTime is empty, so the parse happens once. Type 1 entries are weekday
	/// numbers from 1 (Monday) to 7 (Sunday). f_OpenTimePeriod is
	/// "begin,end|begin,end"; a malformed part leaves a zero-length window that never matches.
	/// </summary>
	void InitUpProbabilityTimeData()
	{
		if (beginTime == null || beginTime.Length == 0)
		{
			// Each '|'-separated entry becomes one timeDays value: an integer for type 1, or for
			// type 2 a date string passed through ConvertDateTimeInt. int.Parse and DateTime.Parse
			// throw on text they cannot read.
			string[] strs = f_CoverageDate.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			if (strs.Length != 0)
			{
				timeDays = new int[strs.Length];
				for (int i = 0; i < strs.Length; i++)
				{
					if (f_CoverageType == 1)
					{
						timeDays[i] = int.Parse(strs[i]);
					}
					else if (f_CoverageType == 2)
					{
						timeDays[i] = (int)CommonFunc.ConvertDateTimeInt(DateTime.Parse(strs[i]));
					}
				}
			}

			// Each '|'-separated part of f_OpenTimePeriod becomes one begin/end pair at the same
			// index, so beginTime and endTime are created with equal length.
			strs = f_OpenTimePeriod.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			if (strs.Length != 0)
			{
				beginTime = new TimeSpan[strs.Length];
				endTime = new TimeSpan[strs.Length];
				for (int i = 0; i < strs.Length; i++)
				{
					string[] tmpstrs = strs[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (tmpstrs.Length == 2)
					{
						beginTime[i] = TimeSpan.Parse(tmpstrs[0]);
						endTime[i] = TimeSpan.Parse(tmpstrs[1]);
					}
				}
			}
			else
			{
				beginTime = new TimeSpan[0];
				endTime = new TimeSpan[0];
			}
		}
	}

	public List<uint> FirstDisplayMaleList
	{
		get
		{
			// Parsed once from f_FirstDisplayMaleID as '|'-separated unsigned IDs; a null or empty
			// field caches an empty list, and a non-numeric entry makes uint.Parse throw.
			if (firstDisplayMaleList == null)
			{
				firstDisplayMaleList = new List<uint>();
				if (!string.IsNullOrEmpty(f_FirstDisplayMaleID))
				{
					string[] strlists = f_FirstDisplayMaleID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < strlists.Length; i++)
					{
						firstDisplayMaleList.Add(uint.Parse(strlists[i]));
					}
				}
			}
			return firstDisplayMaleList;
		}
	}

	public List<uint> FirstDisplayFemaleList
	{
		get
		{
			// Parses f_FirstDisplayFemaleID the same way as the male list and caches it once.
			if (firstDisplayFemaleList == null)
			{
				firstDisplayFemaleList = new List<uint>();
				if (!string.IsNullOrEmpty(f_FirstDisplayFemaleID))
				{
					string[] strlists = f_FirstDisplayFemaleID.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < strlists.Length; i++)
					{
						firstDisplayFemaleList.Add(uint.Parse(strlists[i]));
					}
				}
			}
			return firstDisplayFemaleList;
		}
	}
	
	//在下发的精灵列表中找到哪些有特殊掉落处理的
	public List<uint> GetSameFirstDisplayList(byte sex, List<uint> list)
	{
		// Keeps the order of list and any repeats in it. Example: list [5, 7, 5] against a
		// first-display list [5] returns [5, 5].
		List<uint> result = new List<uint>();
		List<uint> comparelist;
		// A sex of 0 selects the male IDs; every other value selects the female IDs.
		if (sex == 0)
		{
			comparelist = FirstDisplayMaleList;
		}
		else
		{
			comparelist = FirstDisplayFemaleList;
		}

		// An empty compare list skips the scan and returns an empty result.
		if (comparelist.Count > 0)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (comparelist.Contains(list[i]))
				{
					result.Add(list[i]);
				}
			}
		}
		return result;
	}

	public bool IsInUpTime()
	{
		// Parses both bounds with DateTime.Parse and compares them, ends included, against
		// ClientPlayer's CurDtServerTime; if either field is empty the pool counts as always in
		// range.
		if (!string.IsNullOrEmpty(f_UpTime) && !string.IsNullOrEmpty(f_DownTime))
		{
			DateTime upTime = System.DateTime.Parse(f_UpTime);
			DateTime downTime = System.DateTime.Parse(f_DownTime);
			DateTime now = UnityGMClient.Network.Utility.CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
			return now >= upTime && now <= downTime;
		}
		return true;
	}
    public string f_ThemeName
    {
        // Localizes f_ThemeName_old on every read.
        get { return Localization.Get(f_ThemeName_old);}
    }
}

public class Config_t_wish_pool : ScriptableObject
{
	/// <summary>
	/// The lookup and list caches are not serialized; InitData fills all three together.
	/// </summary>
	[NonSerialized]
	private Dictionary<uint, Item_t_wish_pool> m_configDic = null;
	
	[NonSerialized]
	private List<Item_t_wish_pool> m_AngelData = null;
	[NonSerialized]
	private List<Item_t_wish_pool> m_SpriteData = null;
	/// <summary>
	/// Each getter calls InitData when its own cache is null, and that call rebuilds all three
	/// caches.
	/// </summary>
	public List<Item_t_wish_pool> AngelData
	{
		get
		{
			if(m_AngelData==null)
				InitData();
			return m_AngelData;
		}
	}
	public List<Item_t_wish_pool> SpriteData
	{
		get
		{
			if(m_SpriteData==null)
			{
				InitData();
			}
			return m_SpriteData;
		}
	}
	public Dictionary<uint, Item_t_wish_pool> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				InitData();
			}
			return m_configDic;
		}
	}

	void InitData()
	{
		// Rebuilds every cache from Array in one pass. configDic gets every row, open or closed;
		// the lists get only rows with f_IsOpen 1, and a row whose f_WishPoolType is neither 0 nor
		// 1 appears only in configDic.
		m_configDic = new Dictionary<uint, Item_t_wish_pool>();
		m_AngelData = new List<Item_t_wish_pool>();
		m_SpriteData = new List<Item_t_wish_pool>();
		foreach (Item_t_wish_pool item in Array)
		{
			// A repeated f_WishPoolID overwrites the earlier row in the dictionary, but both rows
			// can still be in a list.
			m_configDic[item.f_WishPoolID] = item;
			if(item.f_IsOpen==1)
			{
				if(item.f_WishPoolType==0)
				{
					// Default-theme rows are inserted at the front, so with several defaults the
					// last one takes the first slot. Example: rows A (default), B and C (default)
					// give [C, A, B].
					if(item.f_DefaultTheme==1)
						m_AngelData.Insert(0, item);
					else
						m_AngelData.Add(item);
				}
				else if (item.f_WishPoolType == 1)
				{
					if (item.f_DefaultTheme == 1)
						m_SpriteData.Insert(0, item);
					else
						m_SpriteData.Add(item);
				}
			}
		}
	}
	
	public Item_t_wish_pool[] Array;
	public Item_t_wish_pool GetConfig(uint key)
	{
		// Reading configDic here triggers InitData on the first call; an unknown key returns null.
		if (configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}

	public static Config_t_wish_pool Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_wish_pool.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_wish_pool;
        });
    }
}
