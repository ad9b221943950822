/*
 * Groups dance classification rows by f_ClassificationID into lists and loads the asset into
 * Singleton through the bundle loader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Config_t_dance_classification : ScriptableObject
{
    private Dictionary<ushort, List<Item_t_dance_classification>> m_configDic = null;

    public Item_t_dance_classification[] Array = null;

    public Dictionary<ushort, List<Item_t_dance_classification>> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<ushort, List<Item_t_dance_classification>>();
                foreach (var v in Array)
                {
                    // A list is created the first time an ID appears, so each key holds all its
                    // rows in Array order and no row is dropped. For example, IDs 2, 2, 5 give key
                    // 2 with two rows and key 5 with one.
                    if(!m_configDic.ContainsKey(v.f_ClassificationID))
                        m_configDic[v.f_ClassificationID] = new List<Item_t_dance_classification>();

                    m_configDic[v.f_ClassificationID].Add(v);
                }
            }
            return m_configDic;
        }
    }
    


    public static Config_t_dance_classification Singleton { get; private set; }
    public static void Init()
    {
        LoadFromBundle();
    }
    private static void LoadFromBundle()
        {
            // assetPath为生成bundle时区分对应资源的字符串路径，必须与生成的路径一致
            Common.NormalAssetItem item = new Common.NormalAssetItem("data/t_dance_classification.u");
            // Singleton stays at its prior value until this callback runs.
            item.Load(() =>
            {
                Config_t_dance_classification.Singleton = item.AssetObj as Config_t_dance_classification;
            });
        }
}
