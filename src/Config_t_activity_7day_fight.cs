/*
 * Defines login-day rows, each holding a quest ID and separate final reward strings for male and
 * female players, plus the asset that indexes them by f_Days. GetConfig(3) returns the row for day
 * 3, or null if that day is absent. Singleton is set by the Load callback started by Init.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Item_t_activity_7day_fight
{
    public uint f_Days; //登录天数
    public uint f_QuestID; //任务ID
    public string f_FinalRewardMale;
    public string f_FinalRewardFemale;
}
public class Config_t_activity_7day_fight : ScriptableObject
{
    private Dictionary<uint, Item_t_activity_7day_fight> m_configDic;
    public Item_t_activity_7day_fight[] Array;
    
    public Dictionary<uint,Item_t_activity_7day_fight> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_activity_7day_fight>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    // A repeated f_Days value keeps only the last row in Array.
                    m_configDic[Array[i].f_Days] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_activity_7day_fight GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        
        return null;
    }


    public static Config_t_activity_7day_fight Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activity_7day_fight.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity_7day_fight;
        });
    }
}
