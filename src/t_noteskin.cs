/*
 * Holds the note-skin table loaded from an asset bundle and indexes it by f_NoteSkinID on first
 * access. Each row can parse its own exchange cost.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;
[Serializable]
public class Item_t_noteskin
{
	public uint f_NoteSkinID;
	public string f_NoteSkinName_old;
	public string f_NoteSkinName { get { return Localization.Get(f_NoteSkinName_old); } }
	public string f_ExchangeNeed;
	/// <summary>
	/// Parses f_ExchangeNeed, a comma list of ints, into a new list on every call; "5,10,,20" gives
	/// [5, 10, 20] because empty pieces are dropped. A non-numeric piece makes int.Parse throw.
	/// </summary>
	public List<int> GetNoteCost()
	{
		List<int> list = new List<int>();
		string[] strArray = f_ExchangeNeed.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
		for(int i=0;i<strArray.Length;i++)
		{
			list.Add(int.Parse(strArray[i]));
		}
		return list;
	}
}

public class Config_t_noteskin : ScriptableObject
{	
	#region Public Methods
	private Dictionary<uint, Item_t_noteskin> m_configDic;
	public Dictionary<uint, Item_t_noteskin> configDic
	{
		get
		{
			if (m_configDic == null)
			{
				m_configDic = new Dictionary<uint, Item_t_noteskin>();				
				foreach (Item_t_noteskin item in Array)
				{
					// For duplicate ids, the last row in Array wins.
					m_configDic[item.f_NoteSkinID] = item;
				}
			}
			return m_configDic;
		}
	}
		
	public Item_t_noteskin GetConfig(uint key)
	{
		if(configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		// Missing keys give null.
		return null;
	}
	public Item_t_noteskin[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_noteskin Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_noteskin.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_noteskin;
		});
	}
	#endregion //Public Static Methods
}
