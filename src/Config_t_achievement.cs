/*
 * Holds the achievement table as a Unity asset, indexed by f_AchieveID, and offers filtered lists
 * by achievement type and by event type. Both filters walk the configDic values and return a new
 * list on each call. Each call therefore costs a full scan, and the caller may change the returned
 * list freely. Singleton is set by the Load callback started by Init.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_achievement : ScriptableObject
{
    private Dictionary<uint, Item_t_achievement> m_configDic;
    public Item_t_achievement[] Array;

    public Dictionary<uint, Item_t_achievement> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_achievement>();

                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_AchieveID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    public Item_t_achievement GetConfig(uint activeValue)
    {
        if (configDic.ContainsKey(activeValue))
        {
            return configDic[activeValue];
        }
        return null;
    }

    public List<Item_t_achievement> GetAchievementListByType(uint typeIndex)
    {
        List<Item_t_achievement> result = new List<Item_t_achievement>();
        // The loop iterates the dictionary, so rows sharing an f_AchieveID appear only once, and
        // the order follows the dictionary rather than necessarily Array.
        foreach (var achievementData in configDic)
        {
            if (achievementData.Value.f_AchieveType == typeIndex)
            {
                result.Add(achievementData.Value);
            }
        }
        return result;
    }

    public List<Item_t_achievement> GetAchievementListByEventType(uint eventType)
    {
        List<Item_t_achievement> result = new List<Item_t_achievement>();
        result.Clear();
        // Same scan as the type filter, but matched on f_AchieveEvent; an unknown event gives an
        // empty list.
        foreach (KeyValuePair<uint, Item_t_achievement> column in configDic)
        {
            if (column.Value.f_AchieveEvent == eventType)
                result.Add(column.Value);
        }
        return result;
    }
    
    
    public static Config_t_achievement Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_achievement.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_achievement;
        });
    }
}
