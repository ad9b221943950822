using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 舞伴
public class Config_t_dance_partner : ScriptableObject
{
    Dictionary<uint, Item_t_dance_partner> m_configDic = null;
    public Dictionary<uint, Item_t_dance_partner> ConfigDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dance_partner>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_Index] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dance_partner GetConfig(uint id)
    {
        Item_t_dance_partner item;
        ConfigDic.TryGetValue(id,out item);
        return item;
    }
	public Item_t_dance_partner[] Array;

	public static Config_t_dance_partner Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_dance_partner.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dance_partner;
		});
	}
}
