using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Help texts of the functions keyed by f_Index.
/// </summary>
public class Config_t_functional_description : ScriptableObject
{
    private Dictionary<ushort, Item_t_functional_description> m_configDic;
    public Item_t_functional_description[] Array;

    public Dictionary<ushort, Item_t_functional_description> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<ushort, Item_t_functional_description>();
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
    public Item_t_functional_description GetConfig(ushort id)
    {
        Item_t_functional_description config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_functional_description Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_functional_description.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_functional_description;
        });
    }
}
