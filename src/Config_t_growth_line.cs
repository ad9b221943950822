/*
 * Serves growth-line rows from a bundled asset. It looks rows up by function id, reads the per-sex
 * preview and reward columns, and answers queries that combine the player's level with the
 * function ids already claimed. Init starts the load, and Singleton is set only in the load
 * callback, so it stays null until that callback runs. Every query reads configDic, which is built
 * once from Array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

public class Config_t_growth_line : ScriptableObject
{
    /// <summary>
    /// Keyed by f_FuncID and filled on the first read of configDic. Changes made to Array after
    /// that read are not picked up.
    /// </summary>
    private Dictionary<uint, Item_t_growth_line> m_configDic;

    public Dictionary<uint, Item_t_growth_line> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_growth_line>();
                // Rows that share a function id overwrite each other, so the last one in Array
                // wins.
                foreach (var item in Array)
                {
                    m_configDic[item.f_FuncID] = item;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_growth_line GetGrowthLineByFuncId(uint funcId)
    {
        // An unknown id gives null instead of throwing.
        if (!configDic.ContainsKey(funcId))
            return null;
        return configDic[funcId];
    }

    public List<uint> GetPreViews(uint funcId, ClientData.Sex_Type sexType)
    {
        // The id must exist, because an unknown id leaves config null and reading its field
        // throws. Any sex value other than SEX_MAN reads the F column.
        Item_t_growth_line config = GetGrowthLineByFuncId(funcId);
        if(sexType == ClientData.Sex_Type.SEX_MAN)
        {
            return new List<uint>(GameHelper.ParseUIntArray(config.f_OutputPreviewM));
        }
        else
        {
            return new List<uint>(GameHelper.ParseUIntArray(config.f_OutputPreviewF));
        }
    }

    public List<GameHelper.RewardItem> GetRewardItems(uint funcId, ClientData.Sex_Type sexType)
    {
        Item_t_growth_line config = GetGrowthLineByFuncId(funcId);
        if (sexType == ClientData.Sex_Type.SEX_MAN)
        {
            return GameHelper.ParseRewards(config.f_RewardsM);
        }
        else
        {
            return GameHelper.ParseRewards(config.f_RewardsF);
        }
    }

    public List<Item_t_growth_line> UnGetRewardGrowthLineList(List<uint> getRewardFuncId)
    {
        // Keeps the rows whose function id is absent from the claimed list, in dictionary
        // enumeration order. Each row does a linear Contains over that list.
        var configs = new List<Item_t_growth_line>();
        foreach (var item in configDic)
        {
            if (!getRewardFuncId.Contains(item.Value.f_FuncID))
            {
                configs.Add(item.Value);
            }
        }
        return configs;
    }

    public List<uint> GetUnGetRewardLineList(List<uint> getRewardFuncId)
    {
        var configs = new List<uint>();
        foreach (var item in configDic)
        {
            if (!getRewardFuncId.Contains(item.Value.f_FuncID))
            {
                configs.Add(item.Value.f_FuncID);
            }
        }
        return configs;
    }

    public bool HasNextLock(ushort curLevel)
    {
        // True when any row unlocks above curLevel, whether or not that row has been claimed.
        foreach (var item in configDic)
        {
            if(item.Value.f_UnlockLevel > curLevel)
            {
                return true;
            }
        }
        return false;
    }

    public List<uint> CanRewardFuncIds(ushort curLevel, List<uint> getRewardFuncId)
    {
        var funcIds = new List<uint>();
        var configs = UnGetRewardGrowthLineList(getRewardFuncId);
        var count = configs.Count;
        for (int i = 0; i < count; i++)
        {
            if(configs[i].f_UnlockLevel <= curLevel)
            {
                funcIds.Add(configs[i].f_FuncID);
            }
        }
        return funcIds;
    }

    public Item_t_growth_line GetCurGrowthLineByLevel(ushort curLevel, List<uint> getRewardFuncId)
    {
        var listConfigs = UnGetRewardGrowthLineList(getRewardFuncId);
        // Zero means no candidate has been picked yet.
        uint funcId = 0;
        uint lv = 0;
        var count = listConfigs.Count;
        for (int i = 0; i < count; ++i)
        {
            var id = listConfigs[i].f_FuncID;
            // The first unclaimed row that unlocks above curLevel becomes the candidate. After
            // that, a later row replaces it when its id is smaller and its unlock level is lower,
            // and that later row's level is not compared with curLevel. Example: with curLevel 5,
            // rows (id 3, level 8) then (id 2, level 6) end on id 2.
            if (funcId == 0 && listConfigs[i].f_UnlockLevel > curLevel)
            {
                funcId = id;
                lv = listConfigs[i].f_UnlockLevel;
            }
            else if(funcId > id && listConfigs[i].f_UnlockLevel < lv)
            {
                funcId = id;
                lv = listConfigs[i].f_UnlockLevel;
            }
        }
        // If no row was picked, the id stays 0 and this returns null unless some row uses id 0.
        return GetGrowthLineByFuncId(funcId);
    }

    public Item_t_growth_line[] Array;
    public static Config_t_growth_line Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    private static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_growth_line.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_growth_line;
        });
    }
}
