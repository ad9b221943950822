/*
 * Holds title rows from a bundled asset and looks them up by f_TitleID through a dictionary built
 * from Array on the first read of configDic. GetConfig returns null for an unknown key. Singleton
 * is assigned only in the load callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class Config_t_title : ScriptableObject
{
	private Dictionary<uint, Item_t_title> m_configDic = null;
	public Dictionary<uint, Item_t_title> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_title>();
				foreach (Item_t_title item in Array)
				{
					// A repeated f_TitleID overwrites the earlier row rather than throwing.
					m_configDic[item.f_TitleID] = item;
				}
			}
			return m_configDic;
		}
	}
	public Item_t_title[] Array;
	public Item_t_title GetConfig(uint key)
	{
		if (configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}

	public static Config_t_title Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_title.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_title;
        });
    }
}
