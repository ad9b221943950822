/*
 * Holds the achievement reward table as a Unity asset, indexed by the points threshold f_Points.
 * GetNextRewardPoints reads Array directly, while GetConfig uses the lazily built dictionary.
 * Singleton is filled by the Load callback started by Init.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_achievement_reward : ScriptableObject
{
    private Dictionary<uint, Item_t_achievement_reward> m_configDic;
    public Item_t_achievement_reward[] Array;
    
    public Dictionary<uint,Item_t_achievement_reward> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_achievement_reward>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_Points] = Array[i];
                }
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_achievement_reward GetConfig(uint id)
    {
        if (configDic.ContainsKey(id))
        {
            return configDic[id];
        }
        
        return null;
    }

	/// <summary>
	/// Returns the first f_Points in Array order that exceeds lastPoint, or 0 when none does. With
	/// thresholds 100, 200 and 300, lastPoint 150 gives 200 and lastPoint 300 gives 0. It yields
	/// the nearest threshold only if Array is sorted ascending.
	/// </summary>
	public uint GetNextRewardPoints(uint lastPoint)
	{
        for(int i = 0;i < Array.Length;++i)
		{
            if(Array[i].f_Points > lastPoint)
			{
                return Array[i].f_Points;
			}
		}
        return 0;
	}

    public static Config_t_achievement_reward Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_achievement_reward.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_achievement_reward;
        });
    }
}
