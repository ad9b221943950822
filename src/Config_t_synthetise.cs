/*
 * Loads a table of synthesis items from an asset bundle and looks them up by formula id. Init
 * starts an asynchronous load whose callback sets Singleton, so Singleton stays null until loading
 * finishes, and the lookup dictionary is built once from Array on first access.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Rennolia.Game;
using UnityEngine.Serialization;

public class Config_t_synthetise : ScriptableObject
{
	private Dictionary<uint, Item_t_synthetise> m_configDic;
	public System.Collections.Generic.Dictionary<uint, Item_t_synthetise> configDic
	{
		get
		{
			if(m_configDic == null)
			{
				m_configDic = new Dictionary<uint, Item_t_synthetise>();
				// If two items share a formula id, the later one in Array overwrites the earlier
				// one.
				System.Array.ForEach(Array, x => m_configDic[x.f_Formula] = x);
			}
			return m_configDic;
		}
	}

	public Item_t_synthetise GetConfig(uint key)
	{
		if (configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;	
	}

	public static Config_t_synthetise Singleton
	{
		get;
		private set;
	}

	public static void Init()
	{
		LoadFromBundle();
	}

	static void LoadFromBundle()
	{
    	var bundle = new Common.NormalAssetItem("data/t_synthetise.u");
    	bundle.Load(()=>
	    {
		    Singleton = bundle.AssetObj as Config_t_synthetise;
	    });
	}

    public Item_t_synthetise[] Array;

}
