/*
 * Holds the card reward table as a Unity asset, indexed by f_ID through a dictionary built on
 * first use. GetConfig returns null for an unknown ID, and Singleton is set by the Load callback
 * started by Init.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_activity_card_reward : ScriptableObject
{
    /// <summary>
    /// The index is not stored in the asset. It is rebuilt from Array, and a repeated f_ID keeps
    /// the last row.
    /// </summary>
    [System.NonSerialized]
    private Dictionary<uint, Item_t_activity_card_reward> m_configDic;
    public Item_t_activity_card_reward[] Array;
    
    public Dictionary<uint,Item_t_activity_card_reward> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_activity_card_reward>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ID] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_activity_card_reward GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }


    public static Config_t_activity_card_reward Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activity_card_reward.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity_card_reward;
        });
    }
}
