using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 家族設施升級配置表
public class Config_t_dance_company_facilities : ScriptableObject
{
    Dictionary<uint, Item_t_dance_company_facilities> m_configDic = null;
    public Dictionary<uint, Item_t_dance_company_facilities> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dance_company_facilities>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_Files] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dance_company_facilities GetConfig(uint files)
    {
        if (configDic.ContainsKey(files))
        {
            return configDic[files];
        }
        return null;
    }
	public Item_t_dance_company_facilities[] Array;

	public static Config_t_dance_company_facilities Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_dance_company_facilities.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dance_company_facilities;
		});
	}
}
