/*
 * Holds VIP animation rows keyed by f_Index and maps a row's numeric f_Type to a
 * UnityGMClient.EBeautifySetting value. The dictionary is built from Array on the first read of
 * configDic, and GetConfig returns null for unknown keys. Singleton is set in the load callback
 * that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class Config_t_vip_animation : ScriptableObject
{
	private Dictionary<uint, Item_t_vip_animation> m_configDic = null;
	public Dictionary<uint, Item_t_vip_animation> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_vip_animation>();
				foreach (Item_t_vip_animation item in Array)
				{
					// A repeated f_Index keeps the last row.
					m_configDic[item.f_Index] = item;
				}
			}
			return m_configDic;
		}
	}
	public Item_t_vip_animation[] Array;
	public Item_t_vip_animation GetConfig(uint key)
	{
		if (configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}
	/// <summary>
	/// Takes the row itself, not its key, so callers look it up with GetConfig first.
	/// </summary>
	public UnityGMClient.EBeautifySetting GetType(Item_t_vip_animation item)
	{
		switch (item.f_Type)
		{
			case 0:
			{
				return UnityGMClient.EBeautifySetting.VIPRoomAction;
			}
			case 1:
			{
				return UnityGMClient.EBeautifySetting.VIPShowAction;
			}
			case 2:
			{
				return UnityGMClient.EBeautifySetting.VIPShowEffect;
			}
		}
		// Any f_Type outside 0 to 2 falls through to Max.
		return UnityGMClient.EBeautifySetting.Max;
	}
	
	public static Config_t_vip_animation Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_vip_animation.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_vip_animation;
        });
    }
}
