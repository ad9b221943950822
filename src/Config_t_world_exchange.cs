/*
 * Holds world exchange rows keyed by f_ExchangeID, with f_CoinType telling what kind of item is
 * exchanged. The first read of configDic also parses f_ItemID and f_MaterialItem into ExchangeItem
 * and MaterialItem, so code that reads those fields must first go through configDic or GetConfig.
 * Singleton is set in the load callback that Init starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using System;

[Serializable]
public class Item_t_world_exchange
{
    /// <summary>
    /// Filled from the reward strings below the first time configDic is built, not by the asset
    /// load itself.
    /// </summary>
    public GameHelper.RewardItem ExchangeItem;
    public GameHelper.RewardItem MaterialItem;
	public uint f_ExchangeID;
	public string f_ItemID;
	public string f_ItemName_old;
	public string f_MaterialItem;													//初始材料
	public ushort f_Gender;															//1公共，2男性，3女性
	public uint f_RepeatBrushing;													//1可以重复刷新。2不可以
	public uint f_CoinType;															//兑换物类型 1装扮  2精灵
    public string f_ItemName
    {
        get { return Localization.Get(f_ItemName_old);}
    }
}

public class Config_t_world_exchange : ScriptableObject
{
	private Dictionary<uint, Item_t_world_exchange> m_configDic = null;
	public Dictionary<uint, Item_t_world_exchange> configDic
	{
		get
		{
			if(m_configDic==null)
			{
				m_configDic = new Dictionary<uint, Item_t_world_exchange>();
				foreach (Item_t_world_exchange item in Array)
				{
					// A repeated f_ExchangeID overwrites the earlier row.
					m_configDic[item.f_ExchangeID] = item;
                    // Keeps the first reward that ParseRewards returns; an empty result makes the
                    // [0] index throw.
                    item.ExchangeItem = GameHelper.ParseRewards(item.f_ItemID)[0];
                    item.MaterialItem = GameHelper.ParseRewards(item.f_MaterialItem)[0];
                }
			}
			return m_configDic;
		}
	}
	public Item_t_world_exchange[] Array;
	public Item_t_world_exchange GetConfig(uint key)
	{
		if (configDic.ContainsKey(key))
		{
			return configDic[key];
		}
		return null;
	}

	public static Config_t_world_exchange Singleton { get; private set; }

	public static void Init()
	{
	    LoadFromBundle();
	}

    static void LoadFromBundle()
    {
        const string configPath = "data/t_world_exchange.u";
        NormalAssetItem config = new NormalAssetItem(configPath);
        config.Load(() =>
        {
            Singleton = config.AssetObj as Config_t_world_exchange;
        });
    }
}
