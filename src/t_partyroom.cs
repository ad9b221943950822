/*
 * Describes party-room table rows and looks them up by f_CommonID. f_RoomRate holds '|'-separated
 * tiers of 'timeliness,currencyType,count'. ListRoomRate parses all tiers once into PartyRoomRate
 * objects, while GetRoomCostType re-splits the string on each call to return one tier as raw
 * numbers.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;
/// <summary>
/// Plain holder for one parsed room-rate tier; it is not marked Serializable.
/// </summary>
public class PartyRoomRate
{
	public uint timeliness;
	public byte currencyType;
	public uint count;
}
[Serializable]
public class Item_t_partyroom
{
	[NonSerialized]
	private List<PartyRoomRate> listRoomRate;
	public uint f_CommonID;
	public string f_RoomRate;
	
	public List<PartyRoomRate> ListRoomRate
	{
		get
		{
			if(listRoomRate == null)
			{
				listRoomRate = new List<PartyRoomRate>();
				string[] roomRates = f_RoomRate.Split(new char[]{'|'},StringSplitOptions.RemoveEmptyEntries);
				foreach (string roomRate in roomRates)
				{
					string[] strs = roomRate.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
					// For "7,1,300|30,2,1000" this yields two rates, the first with timeliness 7,
					// currency type 1 and count 300. currencyType uses byte.Parse, so values above
					// 255 throw, as do tiers with fewer than three numbers.
					PartyRoomRate partyRate = new PartyRoomRate() {timeliness = uint.Parse(strs[0]), currencyType = byte.Parse(strs[1]), count = uint.Parse(strs[2])};
					listRoomRate.Add(partyRate);
				}
			}
			return listRoomRate;
		}
	}
	/// <summary>
	/// type is a zero-based tier index: with the string above, type 1 returns [30, 2, 1000]. An
	/// index past the last tier throws.
	/// </summary>
	public List<uint> GetRoomCostType(uint type)
	{
		string[] roomRates = f_RoomRate.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
		string[] costs = roomRates[type].Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
		// Null only when the tier holds nothing but commas.
		if(costs.Length==0)
		{
			return null;
		}
		List<uint> list = new List<uint>();
		for(int i=0;i<costs.Length;i++)
		{
			list.Add(uint.Parse(costs[i]));
		}
		return list;
	}
	
	public string f_GameRewards;
	public List<uint> GetGameReward()
	{
		// Parses a comma list of uints, rebuilt on each call. An empty or comma-only string gives
		// null, not an empty list.
		string[] rewards = f_GameRewards.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
		if (rewards.Length==0)
		{
			return null;
		}
		List<uint> list = new List<uint>();
		for (int i = 0; i < rewards.Length; i++)
		{
			list.Add(uint.Parse(rewards[i]));
		}
		return list;
	}
	public string f_CashGift;
	public uint f_GameTime;
	public uint f_GameLimitTime;
	public uint f_HelicopterTime;
	public uint f_CashGiftTimes;
	public string f_GameRewardsLimit;
	public uint f_GameTimes;
	public uint f_GameLevelLimit;
}

public class Config_t_partyroom : ScriptableObject
{	
	#region Public Methods
	private Dictionary<uint,Item_t_partyroom> m_configDic;
	public Dictionary<uint,Item_t_partyroom> configDic
	{
		get
		{
			if(m_configDic == null)
			{
				m_configDic = new Dictionary<uint,Item_t_partyroom>();					
				foreach(Item_t_partyroom item in Array)
				{
					m_configDic[item.f_CommonID] = item;
				}
			}
			return m_configDic;
		}
	}
			
	public Item_t_partyroom GetConfig(uint key)
	{
		if(configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}
	public Item_t_partyroom[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_partyroom Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_partyroom.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_partyroom;
		});
	}
	#endregion //Public Static Methods
}
