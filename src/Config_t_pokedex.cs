/*
 * Holds the pokedex table loaded from an asset bundle and offers two lazily built indexes over
 * Array. One is keyed by f_PokedexID for single entries, and the other by f_PokedexType for whole
 * sets.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using Common;

public class Config_t_pokedex : ScriptableObject
{	
	#region Public Methods
	[NonSerialized]
	private Dictionary<uint, Item_t_pokedex> m_configDic;
	public Dictionary<uint, Item_t_pokedex> configDic
	{
		get
		{
			if (m_configDic == null)
			{
				m_configDic = new Dictionary<uint, Item_t_pokedex>();
				foreach (Item_t_pokedex item in Array)
				{
					m_configDic[item.f_PokedexID] = item;
				}
			}
			return m_configDic;
		}
	}
		
	public Item_t_pokedex GetConfig(uint id)
	{
		if(configDic.ContainsKey(id))
		{
			return configDic[id];
		}
		return null;
	}
	
	[NonSerialized]
	private Dictionary<uint, List<Item_t_pokedex>> pokedexTypeDic = new Dictionary<uint, List<Item_t_pokedex>>();
	private List<Item_t_pokedex> emptyList = new List<Item_t_pokedex>();
	public List<Item_t_pokedex> GetSuitGather(uint pokdexType)
	{
		// An empty cache means it has not been built yet. If Array is empty, the cache stays empty
		// and this rebuild runs on every call.
		if (pokedexTypeDic.Count == 0)
		{
			pokedexTypeDic = new Dictionary<uint, List<Item_t_pokedex>>();
			foreach (Item_t_pokedex item in Array)
			{
				if (!pokedexTypeDic.ContainsKey(item.f_PokedexType))
				{
					pokedexTypeDic[item.f_PokedexType] = new List<Item_t_pokedex>();
				}
				pokedexTypeDic[item.f_PokedexType].Add(item);
			}
		}
        if (pokedexTypeDic.ContainsKey(pokdexType))
        {
            // Returns the cached list itself, not a copy.
            return pokedexTypeDic[pokdexType];
        }

		// Every unknown type receives the same empty list instance, so anything added to it
		// appears on every later miss.
		return emptyList;
	}
	public Item_t_pokedex[] Array;
	#endregion //Public Methods
	#region Public Static Methods
	public static Config_t_pokedex Singleton { get; private set;}
	[UnityEngine.Scripting.Preserve]
	public static void Init()
	{
		LoadFromBundle();
	}

	private static void LoadFromBundle()
	{
		NormalAssetItem item = new NormalAssetItem("data/t_pokedex.u");
		item.Load(() => {
			Singleton = item.AssetObj as Config_t_pokedex;
		});
	}
	#endregion //Public Static Methods
}
