using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

// 礼物表
public class Config_t_dancer_gift : ScriptableObject
{
    [NonSerialized]
    Dictionary<uint, Item_t_dancer_gift> m_configDic = null;
    public Dictionary<uint, Item_t_dancer_gift> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dancer_gift>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_ID] = one;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dancer_gift GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        return null;
    }
	public Item_t_dancer_gift[] Array;

	public static Config_t_dancer_gift Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_dancer_gift.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dancer_gift;
		});
	}
}
