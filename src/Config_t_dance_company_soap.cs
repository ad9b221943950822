using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 肥皂配置表
public class Config_t_dance_company_soap : ScriptableObject
{
    Dictionary<uint, Item_t_dance_company_soap> m_configDic = null;
    public Dictionary<uint, Item_t_dance_company_soap> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dance_company_soap>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_Files] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dance_company_soap GetConfig(uint value)
    {
        if (configDic.ContainsKey(value))
        {
            return configDic[value];
        }
        return null;
    }
	public Item_t_dance_company_soap[] Array;

	public static Config_t_dance_company_soap Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_dance_company_soap.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dance_company_soap;
		});
	}
}
