/*
 * Serves the idol level table from an asset bundle, keyed by f_IdolLevel. On first access the rows
 * are copied from Array into a dictionary. GetConfig returns the row for a level, or null if no
 * row has that level.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_idollevel : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_idollevel> m_configDic = null;
    public Item_t_idollevel[] Array;
    public Dictionary<uint, Item_t_idollevel> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_idollevel>();
                m_configDic.Clear();
                for (int i = 0, iLen = Array.Length; i < iLen; i++)
                {
                    // Uses Add, so two rows with the same f_IdolLevel throw ArgumentException
                    // while the dictionary is built.
                    m_configDic.Add(Array[i].f_IdolLevel, Array[i]);
                }
            }
            return m_configDic;
        }
    }
    public Item_t_idollevel GetConfig(uint level)
    {
        if (configDic.ContainsKey(level))
        {
            return configDic[level];
        }
        return null;
    }

    public static Config_t_idollevel Singleton
    {
        get;
        private set;
    }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem item = new NormalAssetItem("data/t_idollevel.u");
        item.Load(() =>
        {
            // Singleton is assigned only here, and it is null if the asset is of another type.
            Singleton = item.AssetObj as Config_t_idollevel;
        });
    }
}
