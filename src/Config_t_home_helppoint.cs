/*
 * Serves the help point stage table loaded from an asset bundle. Rows can be found in three ways:
 * by stage number through a lazily built index, by an exact stage line, or as the row whose stage
 * line a value has reached. The last two scan Array in its stored order.
 */
using System;
using System.Collections.Generic;
using Common;

public class Config_t_home_helppoint : UnityEngine.ScriptableObject
{
    Dictionary<uint, Item_t_home_helppoint> m_configDic = null;
    public Item_t_home_helppoint[] Array;
    public Dictionary<uint, Item_t_home_helppoint> configDic
    {
        get 
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_home_helppoint>();
                foreach (var i in Array)
                {
                    // Uses Add, so a repeated f_HelpPointStageNumber throws ArgumentException.
                    m_configDic.Add(i.f_HelpPointStageNumber, i);
                }
            }
            return m_configDic;
        }
    }
    public Item_t_home_helppoint GetPoint(uint id)
    {
        if (!configDic.ContainsKey(id))
        {
            return null;
        }
        else
        {
            return configDic[id];
        }
    }
    public Item_t_home_helppoint GetLastPoint()
    {
        // Returns the last row as stored. An empty Array throws IndexOutOfRangeException.
        return Array[Array.Length - 1];
    }
    public Item_t_home_helppoint GetPointByValue(uint value)
    {
        for(int i=0,iLen = Array.Length;i<iLen;i++)
        {
            Item_t_home_helppoint point = Array[i];
            // Returns the first row whose line equals value exactly. Otherwise it returns null.
            if (point.f_HelpPointStageLine == value)
            {
                return point;
            }
        }
        return null;

    }
    public Item_t_home_helppoint GetPointByRangleValue(uint value)
    {
        // Starts from the first row, so a value below every stage line still returns Array[0]. An
        // empty Array throws here.
        Item_t_home_helppoint point = Array[0];
        for (int i = 0, iLen = Array.Length; i < iLen; i++)
        {
            if (Array[i].f_HelpPointStageLine <= value)
            {
                point = Array[i];
            }
        }
        return point;
    }

    public static Config_t_home_helppoint Singleton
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
        NormalAssetItem item = new NormalAssetItem("data/t_home_helppoint.u");
        item.Load(() =>
        {
            Singleton = item.AssetObj as Config_t_home_helppoint;
        });
    }
}
