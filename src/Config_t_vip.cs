/*
 * Holds VIP level rows, keyed by f_VIP in a lazily built dictionary, and turns a growth value into
 * a VIP level by walking the rows in array order. Singleton is set in the load callback that Init
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class Config_t_vip : ScriptableObject
{
	private Dictionary<uint, Item_t_vip> m_configDic = null;
	public Dictionary<uint, Item_t_vip> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_vip>();
				foreach (Item_t_vip item in Array)
				{
					m_configDic[item.f_VIP] = item;
				}
			}
			return m_configDic;
		}
	}
	public Item_t_vip[] Array;
	public Item_t_vip GetConfig(uint id)
	{
		if (configDic.ContainsKey(id))
		{
			return configDic[id];
		}
		return null;
	}
	//根据成长值获取vip等级
	public uint GetVipLevelByExp(uint exp)
	{
		// Expects Array sorted by ascending f_GrowthValue and holding at least one row; each
		// adjacent pair forms the half-open range [Array[i], Array[i+1]). Example: thresholds 0,
		// 100 and 300 with exp 150 match the middle pair and return that row's f_VIP.
		int i = 0, len = Array.Length - 1;
		for(; i < len; ++i)
		{
			if(exp >= Array[i].f_GrowthValue && exp < Array[i + 1].f_GrowthValue)
				return Array[i].f_VIP;
		}
		// An exp at or above the last threshold falls through to the last row's level.
		return Array[Array.Length - 1].f_VIP;
	}

	public static Config_t_vip Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_vip.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_vip;
        });
    }
}
