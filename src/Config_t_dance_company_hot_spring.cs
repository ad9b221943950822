using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 温泉配置表
public class Config_t_dance_company_hot_spring : ScriptableObject
{
    Dictionary<uint, Item_t_dance_company_hot_spring> m_configDic = null;
    public Dictionary<uint, Item_t_dance_company_hot_spring> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dance_company_hot_spring>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_HotSpringLevel] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dance_company_hot_spring GetConfig(uint level)
    {
        if (configDic.ContainsKey(level))
        {
            return configDic[level];
        }
        return null;
    }
	public Item_t_dance_company_hot_spring[] Array;

	public static Config_t_dance_company_hot_spring Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_dance_company_hot_spring.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dance_company_hot_spring;
		});
	}
}
