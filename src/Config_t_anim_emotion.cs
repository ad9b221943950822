/*
 * Holds the emotion animation rows as a Unity asset, looked up by f_id. Singleton is published
 * once the bundle "data/t_anim_emotion.u" finishes loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using UnityGMClient;
public class Config_t_anim_emotion : ScriptableObject
{
    private Dictionary<uint, Item_t_anim_emotion> m_configDic = null;
    public Dictionary<uint, Item_t_anim_emotion> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_anim_emotion>();
                // The index is filled once from Array on first use; a repeated f_id keeps the last
                // row.
                foreach (var item in Array)
                {
                    m_configDic[item.f_id] = item;
                }
            }

            return m_configDic;
        }
    }
    public Item_t_anim_emotion[] Array;
    public Item_t_anim_emotion GetConfig(uint id)
    {
        if (configDic.ContainsKey(id))
        {
            return configDic[id];
        }
        // An unknown id gives null instead of throwing, so callers must check the result.
        return null;
    }
    #region Static
    public static Config_t_anim_emotion Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
    {
        NormalAssetItem asset = new NormalAssetItem("data/t_anim_emotion.u");
        asset.Load(() => { Singleton = asset.AssetObj as Config_t_anim_emotion; });
    }
    #endregion
}
