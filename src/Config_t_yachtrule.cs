/*
 * Holds yacht rule text rows keyed by f_RuleID in a dictionary built from Array on the first read
 * of configDic, with GetConfig returning null for unknown keys. Each row stores a localization key
 * and resolves it on every read. Singleton is set in the load callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using System;

[Serializable]
public class Item_t_yachtrule
{
	public uint f_RuleID;
	public string f_Rule_old;
	/// <summary>
	/// Returns the same text as f_Rule, so the localization lookup runs on every call and nothing
	/// is cached.
	/// </summary>
	public string GetContent()
	{
		return f_Rule;
	}

	public string f_Rule
	{
		get { return Localization.Get(f_Rule_old);}
	}
}

public class Config_t_yachtrule : ScriptableObject
{
	private Dictionary<uint, Item_t_yachtrule> m_configDic = null;
	public Dictionary<uint, Item_t_yachtrule> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_yachtrule>();
				foreach (Item_t_yachtrule item in Array)
				{
					// A repeated f_RuleID overwrites the earlier row rather than throwing.
					m_configDic[item.f_RuleID] = item;
				}
			}
			return m_configDic;
		}
	}
	public Item_t_yachtrule[] Array;
	public Item_t_yachtrule GetConfig(uint key)
	{
		if (configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}

	public static Config_t_yachtrule Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_yachtrule.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_yachtrule;
        });
    }
}
