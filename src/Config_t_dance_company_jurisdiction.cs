using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 董事长群组称号权限配置表
public class Config_t_dance_company_jurisdiction : ScriptableObject
{
    Dictionary<uint, Item_t_dance_company_jurisdiction> m_configDic = null;
    public Dictionary<uint, Item_t_dance_company_jurisdiction> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dance_company_jurisdiction>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_PositionType] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dance_company_jurisdiction GetConfig(uint positionID)
    {
        if (configDic.ContainsKey(positionID))
        {
            return configDic[positionID];
        }
        return null;
    }
	public Item_t_dance_company_jurisdiction[] Array;

	public static Config_t_dance_company_jurisdiction Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_dance_company_jurisdiction.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dance_company_jurisdiction;
		});
	}
}
