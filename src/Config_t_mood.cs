using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Moods keyed by f_moodID.
/// </summary>
public class Config_t_mood : ScriptableObject
{
    private Dictionary<uint, Item_t_mood> m_configDic;
    public Item_t_mood[] Array;

    public Dictionary<uint, Item_t_mood> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_mood>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_moodID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_moodID. Returns null when it is missing.
    /// </summary>
    public Item_t_mood GetConfig(uint id)
    {
        Item_t_mood config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// Every mood, ordered by f_FirstOrder.
    /// </summary>
    public List<Item_t_mood> MoodList
    {
        get
        {
            List<Item_t_mood> list = new List<Item_t_mood>(Array);
            list.Sort((a, b) => a.f_FirstOrder.CompareTo(b.f_FirstOrder));
            return list;
        }
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_mood Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_mood.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_mood;
        });
    }
}
