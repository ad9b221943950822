using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

public class Config_t_fishing : ScriptableObject
{
    Dictionary<uint, Item_t_fishing> m_configDic = null;
    public Dictionary<uint, Item_t_fishing> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_fishing>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_Second] = one;
                }
            }
            return m_configDic;
        }
    }
	public Item_t_fishing[] Array;

	public static Config_t_fishing Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_fishing.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_fishing;
		});
	}
}
