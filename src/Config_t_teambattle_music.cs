/*
 * Keeps the team-battle music rows from a bundled asset and offers lookup by f_MusicID. The
 * dictionary is built from Array on the first read of configDic, so the asset must be loaded
 * before any lookup. Singleton is set in the load callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class Config_t_teambattle_music : ScriptableObject
{
	private Dictionary<uint, Item_t_teambattle_music> m_configDic = null;
	public Dictionary<uint, Item_t_teambattle_music> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_teambattle_music>();
				foreach (Item_t_teambattle_music item in Array)
				{
					// Indexer assignment: a repeated f_MusicID keeps the last row instead of
					// throwing.
					m_configDic[item.f_MusicID] = item;
				}
			}
			return m_configDic;
		}
	}
	public Item_t_teambattle_music[] Array;
	/// <summary>
	/// Checks the key first, so an unknown id returns null rather than throwing.
	/// </summary>
	public Item_t_teambattle_music GetConfig(uint id)
	{
		if (configDic.ContainsKey(id))
		{
			return configDic[id];
		}
		return null;
	}

	public static Config_t_teambattle_music Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_teambattle_music.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_teambattle_music;
        });
    }
}
