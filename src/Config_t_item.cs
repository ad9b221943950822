using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Items keyed by f_ItemID.
/// </summary>
public class Config_t_item : ScriptableObject
{
    private Dictionary<uint, Item_t_item> m_configDic;
    public Item_t_item[] Array;

    public Dictionary<uint, Item_t_item> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_item>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_ItemID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_ItemID. Returns null when it is missing.
    /// </summary>
    public Item_t_item GetConfig(uint id)
    {
        Item_t_item config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// The items of one f_AssignmentType, in table order.
    /// </summary>
    public List<Item_t_item> GetAssignmentList(ushort assignmentType)
    {
        List<Item_t_item> result = new List<Item_t_item>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_AssignmentType == assignmentType)
                result.Add(Array[i]);
        }
        return result;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_item Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_item.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_item;
        });
    }
}
