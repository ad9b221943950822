/*
 * Holds the activity task table as a Unity asset with two lazy views over Array: a dictionary by
 * f_TaskId and a list of only the rows whose f_ActivityId is 45. GetConfig searches every task,
 * while GetStarLightConfig searches only the filtered list. A task of another activity therefore
 * returns null from GetStarLightConfig even when GetConfig finds it. Singleton is set by the Load
 * callback started by Init.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config_t_activity_Activetask : ScriptableObject
{
    private Dictionary<uint, Item_t_activity_Activetask> m_configDic;
    /// <summary>
    /// The filtered list is built once from Array, keeps Array order, and is not stored in the
    /// asset.
    /// </summary>
    [System.NonSerialized]
    private List<Item_t_activity_Activetask> m_StarLightQuest;
    public Item_t_activity_Activetask[] Array;
    
    public Dictionary<uint,Item_t_activity_Activetask> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_activity_Activetask>();
                
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_TaskId] = Array[i];
                }
            }
            return m_configDic;       
        }

    }
    
    public List<Item_t_activity_Activetask> configDic_StarLight
    {
        get
        {
            if (m_StarLightQuest == null)
            {
                //配置加载的数据
                m_StarLightQuest = new List<Item_t_activity_Activetask>();

                for (int i = 0; i < Array.Length; i++)
                {
                    if (Array[i].f_ActivityId == 45)
                    {
                        m_StarLightQuest.Add(Array[i]);
                    }
                }
            }
            return m_StarLightQuest;
        }
    }

    /// <summary>
    /// A linear scan of the filtered list returns the first match. Duplicate task IDs thus resolve
    /// to the earliest row here, whereas in configDic the latest row wins.
    /// </summary>
    public Item_t_activity_Activetask GetStarLightConfig(uint taskId)
    {
        for (int i = 0; i < configDic_StarLight.Count; i++)
        {
            if (configDic_StarLight[i].f_TaskId == taskId)
            {
                return configDic_StarLight[i];
            }
        }

        return null;
    }

    public Item_t_activity_Activetask GetConfig(uint key)
    {
        if (configDic.ContainsKey(key))
        {
            return configDic[key];
        }
        
        return null;
    }


    public static Config_t_activity_Activetask Singleton { get; private set; } = null;

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        Common.NormalAssetItem assetItem = new Common.NormalAssetItem("data/t_activity_Activetask.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_activity_Activetask;
        });
    }
}
