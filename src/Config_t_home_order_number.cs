/*
 * Serves the home order number table from an asset bundle, indexed by f_OrderID on first access.
 * GetConfig returns the row, or null when the ID is not present.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_order_number : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_order_number> m_configDic = null;
    public Item_t_home_order_number[] Array;
    public Dictionary<uint, Item_t_home_order_number> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_order_number>();
                foreach (var i in Array)
                {
                    // Add throws ArgumentException on a repeated f_OrderID. The property read here
                    // returns the dictionary already assigned above.
                    configDic.Add(i.f_OrderID, i);
                }
            } 
            return m_configDic;
        }
    }
    public Item_t_home_order_number GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        else
        {
            return null;
        }
    }

    public static Config_t_home_order_number Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_order_number.u");
        item.Load(() =>
        {
            // Singleton stays null until this callback runs, or if the loaded asset is not this
            // type.
            Singleton = item.AssetObj as Config_t_home_order_number;
        });
    }
}
