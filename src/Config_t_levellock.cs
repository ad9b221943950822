using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Functions that open at a role level, keyed by f_FuncID.
/// </summary>
public class Config_t_levellock : ScriptableObject
{
    private Dictionary<uint, Item_t_levellock> m_configDic;
    public Item_t_levellock[] Array;

    public Dictionary<uint, Item_t_levellock> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_levellock>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_FuncID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_FuncID. Returns null when it is missing.
    /// </summary>
    public Item_t_levellock GetConfig(uint id)
    {
        Item_t_levellock config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// Fills newFuncs with the functions that open when the role goes from oldLevel to
    /// newLevel (oldLevel &lt; f_UnlockLevel &lt;= newLevel), in table order. True when there is one.
    /// </summary>
    public bool IsOpenNewFunc(uint oldLevel, uint newLevel, List<Item_t_levellock> newFuncs)
    {
        newFuncs.Clear();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_UnlockLevel > oldLevel && Array[i].f_UnlockLevel <= newLevel)
                newFuncs.Add(Array[i]);
        }
        return newFuncs.Count > 0;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_levellock Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_levellock.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_levellock;
        });
    }
}
