/*
 * Maps a moment in the week to a team-battle phase using six numbered stage rows, each with a
 * start and end weekday plus a second-of-day. GetCompeteType tests stages 1 to 6 in order, using
 * IsInTime for a stage and IsDuringTime for the gap before the next stage, and returns the first
 * match with the seconds left in it. Both helpers read configDic, which is built lazily from
 * Array, and every stage key from 1 to 6 must be present or the lookup throws
 * KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class Config_t_teambattle_time : ScriptableObject
{
	private Dictionary<uint, Item_t_teambattle_time> m_configDic = null;
	public Dictionary<uint, Item_t_teambattle_time> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_teambattle_time>();
				foreach (Item_t_teambattle_time item in Array)
				{
					// Add throws ArgumentException on a repeated f_Stage, so each stage can appear
					// only once.
					m_configDic.Add(item.f_Stage, item);
				}
			}
			return m_configDic;
		}
	}
	public Item_t_teambattle_time[] Array;
	
	public static Config_t_teambattle_time Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}
	
	static void LoadFromBundle()
	{
		const string configPath = "data/t_teambattle_time.u";
		NormalAssetItem config = new NormalAssetItem(configPath);
		config.Load(() =>
		{
			Singleton = config.AssetObj as Config_t_teambattle_time;
		});
	}
	
	#region Logic Function

	/// <summary>
	/// Every helper call overwrites remainSecond, so the value handed back belongs to the branch
	/// that matched.
	/// </summary>
	public ClientData.IdolCompeteType GetCompeteType(System.DateTime dt, out uint remainSecond)
	{
		//在报名阶段
		if (IsInTime(1, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.SignUp;
		}
		//在对决阶段
		if (IsInTime(2, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.Compete;
		}
		//在8进4阶段
		if (IsInTime(3, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.Playoff_8;
		}
		//在8进4结束，4进2未开始
		if (IsDuringTime(3, 4, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.PlayoffEnd_8;
		}
		//在4进2阶段
		if (IsInTime(4, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.Playoff_4;
		}
		//在4进2结束，2进1未开始
		if (IsDuringTime(4, 5, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.PlayoffEnd_4;
		}
		//在2进1阶段
		if (IsInTime(5, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.Playoff_2;
		}
		//在2进1结束，1进未开始
		if (IsDuringTime(5, 6, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.PlayoffEnd_2;
		}
		//在1进1阶段
		if (IsInTime(6, dt, out remainSecond))
		{
			return ClientData.IdolCompeteType.Playoff_1;
		}
		//活动结束,完全清零
		IsDuringTime(6, 1, dt, out remainSecond);
		return ClientData.IdolCompeteType.PlayoffEnd;
	}
	
	//时间是否在某个阶段中（剩余时间以秒为单位）
	public bool IsInTime(uint stage, System.DateTime dt, out uint remainSecond)
	{
		// Weekdays come from DateTime.DayOfWeek, so 0 is Sunday and 6 is Saturday; the range test
		// can only match when a stage's StartDay is not above its EndDay.
		Item_t_teambattle_time item = configDic[stage];
		remainSecond = 0;

		uint curDayOfWeek = (uint)dt.DayOfWeek;
		if (curDayOfWeek < item.f_StartDay || curDayOfWeek > item.f_EndDay)
		{
			return false;
		}

		uint currentSecond = (uint)System.Math.Floor(dt.TimeOfDay.TotalSeconds);
		if ((curDayOfWeek == item.f_StartDay && currentSecond < item.f_StartTime_Second) || 
			(curDayOfWeek == item.f_EndDay && currentSecond > item.f_EndTime_Second))
		{
			return false;
		}

		// Example: StartDay 1, EndDay 3 and EndTime_Second 72000, with dt on Tuesday at 36000
		// seconds, gives (3-2)*86400 + 72000 - 36000 = 122400 seconds left.
		remainSecond = ((item.f_EndDay - curDayOfWeek) * 86400) + item.f_EndTime_Second - currentSecond;

		return true;
	}

	//时间是否在两个阶段之间（剩余时间以秒为单位）
	public bool IsDuringTime(uint stageStart, uint stageEnd, System.DateTime dt, out uint remainSecond)
	{
		Item_t_teambattle_time itemStart = configDic[stageStart];
		Item_t_teambattle_time itemEnd = configDic[stageEnd];
		remainSecond = 0;
		
		uint curDayOfWeek = (uint)dt.DayOfWeek;
		// When the first stage ends later in the week than the second one starts, the gap wraps
		// past Saturday into the next week.
		if (itemStart.f_EndDay > itemEnd.f_StartDay)
		{
			//只有一种情况 time 是否在 itemStart结束 到 itemEnd开始
			if (curDayOfWeek < itemStart.f_EndDay && curDayOfWeek > itemEnd.f_StartDay)
			{
				return false;
			}
			
			uint currentSecond = (uint)System.Math.Floor(dt.TimeOfDay.TotalSeconds);
			// On the boundary days, a time before the first stage's end second or after the second
			// stage's start second still lies outside the gap.
			if ((curDayOfWeek == itemStart.f_EndDay && currentSecond < itemStart.f_EndTime_Second) || 
				(curDayOfWeek == itemEnd.f_StartDay && currentSecond > itemEnd.f_StartTime_Second))
			{
				return false;
			}
			
			// Counts the days until itemEnd.f_StartDay and adds 7 when that day lies earlier in
			// the week. Example: the first stage ends Saturday at 72000 and the next starts Monday
			// at 36000; at Saturday 75600, dayOffset = 1 + 7 - 6 = 2 and remainSecond = 172800 +
			// 36000 - 75600 = 133200.
			uint dayOffset = 0;
			if (curDayOfWeek <= itemEnd.f_StartDay)
			{
				dayOffset = itemEnd.f_StartDay - curDayOfWeek;
			}
			else
			{
				dayOffset = itemEnd.f_StartDay + 7- curDayOfWeek;
			}
			
			remainSecond = (dayOffset * 86400) + itemEnd.f_StartTime_Second - currentSecond;
		}
		else
		{
			// Non-wrapping gap: the current day must lie between the first stage's end day and the
			// second stage's start day, both included.
			if (curDayOfWeek < itemStart.f_EndDay || curDayOfWeek > itemEnd.f_StartDay)
			{
				return false;
			}
			
			uint currentSecond = (uint)System.Math.Floor(dt.TimeOfDay.TotalSeconds);
			if ((curDayOfWeek == itemStart.f_EndDay && currentSecond < itemStart.f_EndTime_Second) || 
				(curDayOfWeek == itemEnd.f_StartDay && currentSecond > itemEnd.f_StartTime_Second))
			{
				return false;
			}
			
			// Example: a stage ends Wednesday (3) at 72000 and the next starts Thursday (4) at
			// 36000; at Wednesday 79200 this gives 86400 + 36000 - 79200 = 43200.
			remainSecond = ((itemEnd.f_StartDay - curDayOfWeek) * 86400) + itemEnd.f_StartTime_Second - currentSecond;
		}
		
		return true;
	}
	#endregion
}
