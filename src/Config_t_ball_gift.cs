/*
 * Indexes ball gift rows by reward ID and chooses which gifts apply at the current server time.
 * Rows with a reward time set are dated gifts, and GetCurGifts prefers any dated gifts that are
 * active over the undated ones. The table itself arrives through the bundle loader into Singleton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;

public class Config_t_ball_gift : ScriptableObject
{
    private Dictionary<uint, Item_t_ball_gift> m_configDic = null;

    public Item_t_ball_gift[] Array = null;

    public Dictionary<uint, Item_t_ball_gift> configDic
    {
        get
        {
            // Built once on first read; a later row with the same f_RewardID replaces an earlier
            // one.
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_ball_gift>();
                foreach(var v in Array)
                {
                    m_configDic[v.f_RewardID] = v;
                }
            }
            return m_configDic; 
        }
    }

    public Item_t_ball_gift GetConfig(uint rewardID)
    {
        if (!configDic.ContainsKey(rewardID))
            return null;

        return configDic[rewardID];
    }

    public List<Item_t_ball_gift> GetCurGifts()
    {
        var curDateTime = CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime;
        var daily = new List<Item_t_ball_gift>();
        var normal = new List<Item_t_ball_gift>();
        foreach (var v in configDic)
        {
            // An empty f_RewardTIme marks an undated gift. Otherwise the start and end strings are
            // parsed, and DateTime.Parse throws if either is malformed.
            if (string.IsNullOrEmpty(v.Value.f_RewardTIme))
                normal.Add(v.Value);
            else
            {
                var startTime = DateTime.Parse(v.Value.f_RewardStartTIme);
                var endTime = DateTime.Parse(v.Value.f_RewardEndTIme);
                // Both ends are inclusive, so a gift ending at 20:00 still counts at exactly
                // 20:00.
                if (curDateTime >= startTime && curDateTime <= endTime)
                    daily.Add(v.Value);
            }
        }

        // Undated gifts are returned only when no dated gift is active.
        if (daily.Count > 0)
            return daily;

        return normal;
    }

    public static Config_t_ball_gift Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
    {
        // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
        Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_ball_gift.u");
        item.Load(() =>
        {
            Config_t_ball_gift.Singleton = item.AssetObj as Config_t_ball_gift;
        });
    }
};
