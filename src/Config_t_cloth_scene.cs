/*
 * Holds cloth scene rows keyed by f_ID, built lazily from Array, and loads the asset into
 * Singleton through the bundle loader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config_t_cloth_scene : ScriptableObject
{
    private Dictionary<uint, Item_t_cloth_scene> m_configDic = null;

    public Item_t_cloth_scene[] Array = null;

    public Dictionary<uint, Item_t_cloth_scene> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_cloth_scene>();
                // A repeated f_ID keeps the last row in Array.
                foreach (var v in Array)
                {
                    m_configDic[v.f_ID] = v;
                }
            }
            return m_configDic;
        }
    }

    public Item_t_cloth_scene GetConfig(uint key)
    {
        Item_t_cloth_scene o;
        // TryGetValue leaves o null on a missing key, so an unknown ID returns null without a
        // second lookup.
        configDic.TryGetValue(key, out o);
        return o;
    }


    public static Config_t_cloth_scene Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_cloth_scene.u");
            // If the loaded asset is not this type, Singleton becomes null.
            item.Load(() =>
            {
                Config_t_cloth_scene.Singleton = item.AssetObj as Config_t_cloth_scene;
            });
        }


}
