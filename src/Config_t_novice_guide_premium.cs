/*
 * Loads the premium novice-guide table from an asset bundle and groups its rows by f_SystemID,
 * keeping Array order inside each group. The three GetConfig overloads narrow a lookup from a
 * whole system to one module and then to one step. All of them go through the lazily built
 * dictionary, which reflects Array only as it was at first access.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;

public class Config_t_novice_guide_premium : ScriptableObject
{	
	#region Public Methods
	private Dictionary<uint, List<Item_t_novice_guide_premium>> m_configDic;
	public Dictionary<uint, List<Item_t_novice_guide_premium>> configDic
	{
		get
		{
			if (m_configDic == null)
			{
				m_configDic = new Dictionary<uint, List<Item_t_novice_guide_premium>>();				
				foreach (Item_t_novice_guide_premium item in Array)
				{
					// The first row seen for a system creates its list; later rows for that system
					// append to it.
					if (m_configDic.ContainsKey(item.f_SystemID))
					{
						m_configDic[item.f_SystemID].Add(item);
					}
					else
					{
						List<Item_t_novice_guide_premium> noticeList = new List<Item_t_novice_guide_premium>();
						noticeList.Add(item);
						m_configDic[item.f_SystemID] = noticeList;
					}
				}
			}
			return m_configDic;
		}
	}
		
	public List<Item_t_novice_guide_premium> GetConfig(uint key)
	{
		if(configDic.ContainsKey(key))
		{
			// Returns the cached group itself, so changes made to it alter later lookups.
			return m_configDic[key];
		}
		return null;
	}
	
	/// <summary>
	/// Returns a new list of the system's rows whose f_ModuleID matches. The list is empty if no
	/// row matches, and the result is null if the system is absent.
	/// </summary>
	public List<Item_t_novice_guide_premium> GetConfig(uint key, uint moduleID)
	{
		if(configDic.ContainsKey(key))
		{
			List<Item_t_novice_guide_premium> listItem = new List<Item_t_novice_guide_premium>();
			int l = configDic[key].Count;
			for (int i = 0; i < l; i++)
			{
				if (configDic[key][i].f_ModuleID == moduleID)
				{
					listItem.Add(configDic[key][i]);
				}
			}
			return listItem;
		}
		return null;
	}
	
	public Item_t_novice_guide_premium GetConfig(uint key, uint moduleID, uint stepID)
	{
		if(configDic.ContainsKey(key))
		{
			Item_t_novice_guide_premium item = new Item_t_novice_guide_premium();
			int l = configDic[key].Count;
			for (int i = 0; i < l; i++)
			{
				// There is no break, so the last matching row wins. With no match, the
				// default-constructed item made above is returned instead of null.
				if (configDic[key][i].f_ModuleID == moduleID && configDic[key][i].f_StepID == stepID)
				{
					item = configDic[key][i];
				}
			}
			return item;
		}
		return null;
	}
	public Item_t_novice_guide_premium[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_novice_guide_premium Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_novice_guide_premium.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_novice_guide_premium;
		});
	}
	#endregion //Public Static Methods
}
