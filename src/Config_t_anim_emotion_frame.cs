/*
 * Holds the emotion frame rows as a Unity asset, keyed by f_id. Init starts loading
 * "data/t_anim_emotion_frame.u", and the asset is reachable through Singleton only after its
 * callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using UnityGMClient;

public class Config_t_anim_emotion_frame : ScriptableObject
{
    private Dictionary<uint, Item_t_anim_emotion_frame> m_configDic = null;
    public Dictionary<uint, Item_t_anim_emotion_frame> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_anim_emotion_frame>();
                // Built lazily on the first lookup and never rebuilt; when two rows share an f_id,
                // the later row replaces the earlier.
                foreach (var item in Array)
                {
                    m_configDic[item.f_id] = item;
                }
            }

            return m_configDic;
        }
    }

    public Item_t_anim_emotion_frame[] Array;
    public Item_t_anim_emotion_frame GetConfig(uint id)
    {
        if (configDic.ContainsKey(id))
        {
            return configDic[id];
        }
        // A missing id returns null rather than raising an exception.
        return null;
    }
    #region Static
    public static Config_t_anim_emotion_frame Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
    {
        NormalAssetItem asset = new NormalAssetItem("data/t_anim_emotion_frame.u");
        asset.Load(() => { Singleton = asset.AssetObj as Config_t_anim_emotion_frame; });
    }
    #endregion
}
