/*
 * Holds world firework refresh rows keyed by f_Index in a dictionary built from Array on the first
 * read of configDic. GetFirework returns null for a missing index. Singleton is set in the load
 * callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class Config_t_world_firework_refresh : ScriptableObject
{
	private Dictionary<uint, Item_t_world_firework_refresh> m_configDic = null;
	public Dictionary<uint, Item_t_world_firework_refresh> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_world_firework_refresh>();
				foreach (var item in Array)
				{
					// Add throws ArgumentException on a repeated f_Index instead of keeping the
					// last row.
					m_configDic.Add(item.f_Index, item);
				}
			}
			return m_configDic;
		}
	}
	public Item_t_world_firework_refresh[] Array;

	/// <summary>
	/// Checks the key first, so an unknown index gives null instead of KeyNotFoundException.
	/// </summary>
	public Item_t_world_firework_refresh GetFirework(uint index)
	{
		if (!configDic.ContainsKey(index))
			return null;
		return configDic[index];
	}
	
	public static Config_t_world_firework_refresh Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_world_firework_refresh.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_world_firework_refresh;
        });
    }
}
