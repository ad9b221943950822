/*
 * Defines weekly task rows with start and end time strings and an open-state check, and the asset
 * holding them as a list. Each row converts its time strings once through Convert.ToDateTime and
 * Common.CommonFunc.ConvertDateTimeInt and caches the results as ints; IsOpen compares a
 * caller-supplied time against them. The table's list is copied from Singleton.Array, so Singleton
 * must be loaded before configDic or GetConfig is used.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Item_t_activity_Activeweeklytask
{
    public uint f_TaskId;
    public string f_StartTime;
    public string f_EndTime;
    
    [System.NonSerialized]
    private int beginTime = 0;
    public int BeginTime
    {
        get
        {
            // 0 marks the value as not parsed yet. The string is parsed with the current culture,
            // and a time that converts to 0 is parsed again on every read.
            if (beginTime == 0)
            {
                DateTime date = System.Convert.ToDateTime(f_StartTime);
                beginTime = (int) Common.CommonFunc.ConvertDateTimeInt(date);
            }

            return beginTime;
        }
    }

    [System.NonSerialized]
    private int endTime = 0;
    public int EndTime
    {
        get
        {
            if (endTime == 0)
            {
                DateTime date = System.Convert.ToDateTime(f_EndTime);
                endTime = (int) Common.CommonFunc.ConvertDateTimeInt(date);
            }

            return endTime;
        }
    }
    
    public enum OpenType
    {
        Overdue,
        UnLock,
        Lock
    }
    
    
    /// <summary>
    /// nowTime must use the same units as ConvertDateTimeInt, and both bounds count as open. With
    /// BeginTime 100 and EndTime 200, the times 100 and 200 give UnLock, 99 gives Lock and 201
    /// gives Overdue.
    /// </summary>
    public OpenType IsOpen(int nowTime)
    {
        if (nowTime > EndTime)
        {
            return OpenType.Overdue;
        }
        else if (nowTime < BeginTime)
        {
            return OpenType.Lock;
        }
        else
        {
           return OpenType.UnLock;
        }
    }
}
public class Config_t_activity_Activeweeklytask : ScriptableObject
{
    [System.NonSerialized]
    private List<Item_t_activity_Activeweeklytask> m_configDic;
    public Item_t_activity_Activeweeklytask[] Array;
    
    public List<Item_t_activity_Activeweeklytask> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                // Copies the rows of Singleton, not of this instance, and a later change to Array
                // is not reflected.
                m_configDic = new List<Item_t_activity_Activeweeklytask>(Singleton.Array);
            }
            return m_configDic;       
        } 

    }
    
    public Item_t_activity_Activeweeklytask GetConfig(uint taskId)
    {
        for (int i = 0; i < configDic.Count; i++)
        {
            if (m_configDic[i].f_TaskId == taskId)
            {
                return m_configDic[i];
            }
            
        }

        return null;
    }


    public static Config_t_activity_Activeweeklytask Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activity_Activeweeklytask.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity_Activeweeklytask;
        });
    }
}
