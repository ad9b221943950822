/*
 * Holds the purchase-times table loaded from an asset bundle and indexes rows by
 * f_PurchaseTimesID. The dictionary is built from Array on the first use of configDic or
 * GetConfig, and Singleton is null until the load callback assigns it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;

public class Config_t_purchase_times : ScriptableObject
{	
	#region Public Methods
	private Dictionary<uint, Item_t_purchase_times> m_configDic;
	public Dictionary<uint, Item_t_purchase_times> configDic
	{
		get
		{
			if (m_configDic == null)
			{
				m_configDic = new Dictionary<uint, Item_t_purchase_times>();				
				foreach (Item_t_purchase_times item in Array)
				{
					// Rows with the same id overwrite earlier ones, so the last row in Array wins.
					m_configDic[item.f_PurchaseTimesID] = item;
				}
			}
			return m_configDic;
		}
	}
		
	public Item_t_purchase_times GetConfig(uint key)
	{
		if(configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}
	public Item_t_purchase_times[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_purchase_times Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_purchase_times.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_purchase_times;
		});
	}
	#endregion //Public Static Methods
}
