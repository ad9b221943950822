using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Scenes keyed by f_SceneID; f_SceneType sorts them into room kinds.
/// </summary>
public class Config_t_scene : ScriptableObject
{
    private Dictionary<uint, Item_t_scene> m_configDic;
    public Item_t_scene[] Array;

    public Dictionary<uint, Item_t_scene> configDic
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_scene>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_SceneID] = Array[i];
                }
            }
            return m_configDic;
        }
    }

    /// <summary>
    /// The key is f_SceneID. Returns null when it is missing.
    /// </summary>
    public Item_t_scene GetConfig(uint id)
    {
        Item_t_scene config;
        configDic.TryGetValue(id, out config);
        return config;
    }


    /// <summary>
    /// The scenes of one f_SceneType, by ascending f_SceneID.
    /// </summary>
    public List<Item_t_scene> GetRoomDatasByType(uint sceneType)
    {
        List<Item_t_scene> result = new List<Item_t_scene>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_SceneType == sceneType)
                result.Add(Array[i]);
        }
        result.Sort((a, b) => a.f_SceneID.CompareTo(b.f_SceneID));
        return result;
    }

    /// <summary>
    /// The first scene of a type; null when there is none.
    /// </summary>
    public Item_t_scene GetSceneByType(SceneType sceneType)
    {
        List<Item_t_scene> list = GetRoomDatasByType((uint)sceneType);
        return list.Count > 0 ? list[0] : null;
    }

    /// <summary>
    /// The home scenes, by ascending f_SceneID.
    /// </summary>
    public List<Item_t_scene> GetHomeRoomDatas()
    {
        return GetRoomDatasByType((uint)SceneType.CourtyardInternal);
    }

    public bool IsHomeSceneById(uint sceneID)
    {
        Item_t_scene config = GetConfig(sceneID);
        return config != null && config.f_SceneType == (uint)SceneType.CourtyardInternal;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_scene Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_scene.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_scene;
        });
    }
}
