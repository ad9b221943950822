using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

[Serializable]
public class Item_t_drop 
{
    public uint f_DropId;
    public string f_Name {
        get
        {
            return Localization.Get(f_Name_old);
        }
    }
    public string f_Name_old;
    public uint f_DropType;
    public string f_DropNum;
    public string f_DropWeight;
    public string f_ItemId;
    public string f_RewardWeight;
    public uint f_Gender;

    // 道具id,种类
    public List<GameHelper.RewardItem> m_DropData = new List<GameHelper.RewardItem>();
}

public class Config_t_drop : ScriptableObject
{
    Dictionary<uint, Item_t_drop> m_configDic = null;
    public Dictionary<uint, Item_t_drop> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_drop>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_DropId] = one;
                    m_configDic[one.f_DropId].m_DropData = GameHelper.ParseRewards(one.f_ItemId);
                }
            }
            return m_configDic;
        }
    }

    public Item_t_drop GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        return null;
    }
	public Item_t_drop[] Array;

	public static Config_t_drop Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_drop.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_drop;
		});
	}
}
