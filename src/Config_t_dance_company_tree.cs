using System.Collections.Generic;
using UnityEngine;
using Common;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;

[Serializable]
public class Item_t_dance_company_tree 
{
    public GameHelper.RewardItem DivinationItem;
    public uint f_TreeLevel;
    public uint f_CultureValue;
    public string f_DivinationItem;
    public uint f_DivinationDropM;
    public uint f_DivinationDropF;
}

// 摇钱树配置表
public class Config_t_dance_company_tree : ScriptableObject
{
    Dictionary<uint, Item_t_dance_company_tree> m_configDic = null;
    public Dictionary<uint, Item_t_dance_company_tree> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_dance_company_tree>();
                foreach (var one in Array)
                {
                    m_configDic[one.f_TreeLevel] = one;
                    one.DivinationItem=GameHelper.ParseRewards(one.f_DivinationItem)[0];
                }
            }
            return m_configDic;
        }
    }

    public Item_t_dance_company_tree GetConfig(uint level)
    {
        if (configDic.ContainsKey(level))
        {
            return configDic[level];
        }
        return null;
    }
	public Item_t_dance_company_tree[] Array;

	public static Config_t_dance_company_tree Singleton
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
		NormalAssetItem item = new NormalAssetItem ("data/t_dance_company_tree.u");

		item.Load(() => { 
			Singleton =  item.AssetObj as Config_t_dance_company_tree;
		});
	}
}
