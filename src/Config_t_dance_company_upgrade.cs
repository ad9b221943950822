using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 家族主基地升级配置表
public class Config_t_dance_company_upgrade : ScriptableObject
{
    Dictionary<uint, Item_t_dance_company_upgrade> m_configDic = null;
    public int MaxBaseLavel
    {
        get
        {
            return Array.Length;
        }
    }
    public Dictionary<uint, Item_t_dance_company_upgrade> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dance_company_upgrade>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_BaseLevel] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dance_company_upgrade GetConfig(uint baseLv)
    {
        if (configDic.ContainsKey(baseLv))
        {
            return configDic[baseLv];
        }
        return null;
    }
	public Item_t_dance_company_upgrade[] Array;

	public static Config_t_dance_company_upgrade Singleton
	{
		get;
		private set;
	}

	public static void Init()
	{
		LoadFromBundle ();
	}

	static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem ("data/t_dance_company_upgrade.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dance_company_upgrade;
		});
	}
}
