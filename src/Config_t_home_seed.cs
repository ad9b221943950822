/*
 * Defines seed rows and the table that serves them by f_ItemID. The table is loaded from an asset
 * bundle and indexed into a dictionary on first access. GetConfig returns null for an unknown ID.
 * The dictionary type is written fully qualified because this file imports only System.
 */
using System;

[Serializable]
public class Item_t_home_seed
{
    public uint f_ItemID;
    public string f_Resource1;
    public string f_Resource2;
    public string f_Price;
    public uint f_HomeLevelOfUnlock;
    public string f_Output;
    public uint f_MatureTime;
    public uint f_fertilizer;
}
public class Config_t_home_seed : UnityEngine.ScriptableObject
{
    System.Collections.Generic.Dictionary<uint, Item_t_home_seed> m_configDic = null;
    public Item_t_home_seed[] Array;
    public System.Collections.Generic.Dictionary<uint, Item_t_home_seed> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new System.Collections.Generic.Dictionary<uint, Item_t_home_seed>();
                foreach (var i in Array)
                {
                    // Assigns by indexer, so if two rows share f_ItemID the later one wins and no
                    // exception is thrown.
                    m_configDic[i.f_ItemID] = i;
                }
            }
            return m_configDic;
        
        }
    }
    public Item_t_home_seed GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        else
        {
            return null;
        }
    }

    public static Config_t_home_seed Singleton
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
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_home_seed.u");
        item.Load(() =>
        {
            // Singleton stays null until this callback runs, or if the asset is not this type.
            Singleton = item.AssetObj as Config_t_home_seed;
        });
    }
}
