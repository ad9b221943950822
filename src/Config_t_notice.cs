/*
 * Wraps the t_notice table loaded from an asset bundle and indexes its rows by f_NoticeId. Init
 * starts the load, and Singleton stays null until the load callback assigns it. The dictionary is
 * built from Array on first access.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;

public class Config_t_notice : ScriptableObject
{	
	#region Public Methods
	private Dictionary<uint, Item_t_notice> m_configDic;
	public Dictionary<uint, Item_t_notice> configDic
	{
		get
		{
			if (m_configDic == null)
			{
				m_configDic = new Dictionary<uint, Item_t_notice>();				
				// Rows that share an f_NoticeId overwrite earlier ones, so the last row in Array
				// wins.
				foreach (Item_t_notice item in Array)
				{
					m_configDic[item.f_NoticeId] = item;
				}
			}
			return m_configDic;
		}
	}
		
	public Item_t_notice GetConfig(uint key)
	{
		if(configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		// Unknown keys give null rather than throwing.
		return null;
	}
	public Item_t_notice[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_notice Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_notice.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_notice;
		});
	}
	#endregion //Public Static Methods
}
