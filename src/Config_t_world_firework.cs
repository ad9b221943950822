/*
 * Holds world firework rows keyed by f_FireworkID in a dictionary built from Array on the first
 * read of configDic, with GetConfig returning null for unknown IDs. Two static ID fields are
 * exposed as shared, assignable values. Singleton is set in the load callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using System;

public class Config_t_world_firework : ScriptableObject
{
	/// <summary>
	/// Static and not readonly, so any assignment changes the value for every later reader.
	/// </summary>
	public static uint BigBoxID = 5;
	public static uint SmallBoxID = 4;
	/// <summary>
	/// Not serialized, so it starts empty after a load and is rebuilt lazily from Array.
	/// </summary>
	[NonSerialized]
	private Dictionary<uint, Item_t_world_firework> m_configDic = null;
	public Dictionary<uint, Item_t_world_firework> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_world_firework>();
				foreach (Item_t_world_firework item in Array)
				{
					// A repeated f_FireworkID keeps the last row.
					m_configDic[item.f_FireworkID] = item;
				}
			}
			return m_configDic;
		}
	}
	public Item_t_world_firework[] Array;
	public Item_t_world_firework GetConfig(uint id)
	{
		if (configDic.ContainsKey(id))
		{
			return configDic[id];
		}
		return null;
	}
	
	public static Config_t_world_firework Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_world_firework.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_world_firework;
        });
    }
}
