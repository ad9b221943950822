using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Lovers suits keyed by f_Index.
/// </summary>
public class Config_t_lovers_intimacy : ScriptableObject
{
    private Dictionary<uint, Item_t_lovers_intimacy> m_configDic;
    public Item_t_lovers_intimacy[] Array;

    public Dictionary<uint, Item_t_lovers_intimacy> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_lovers_intimacy>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_Index] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_Index. Returns null when it is missing.
    /// </summary>
    public Item_t_lovers_intimacy GetConfig(uint id)
    {
        Item_t_lovers_intimacy config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// The f_Index of the suit that has the item; 0 when none has it.
    /// </summary>
    public uint GetLoversClothsIndex(uint itemID)
    {
        for (int i = 0; i < Array.Length; i++)
        {
            if (System.Array.IndexOf(Array[i].maleItemIDs, itemID) >= 0 || System.Array.IndexOf(Array[i].femaleItemIDs, itemID) >= 0)
                return Array[i].f_Index;
        }
        return 0;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_lovers_intimacy Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_lovers_intimacy.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_lovers_intimacy;
        });
    }
}
