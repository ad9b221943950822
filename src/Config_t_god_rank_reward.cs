using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Sacrifice rank rewards keyed by f_RankIndex.
/// </summary>
public class Config_t_god_rank_reward : ScriptableObject
{
    private Dictionary<uint, Item_t_god_rank_reward> m_configDic;
    public Item_t_god_rank_reward[] Array;

    public Dictionary<uint, Item_t_god_rank_reward> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_god_rank_reward>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_RankIndex] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_RankIndex. Returns null when it is missing.
    /// </summary>
    public Item_t_god_rank_reward GetConfig(uint id)
    {
        Item_t_god_rank_reward config;
        configDic.TryGetValue(id, out config);
        return config;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_god_rank_reward Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_god_rank_reward.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_god_rank_reward;
        });
    }
}
