using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Scenes of the travel map keyed by f_SceneID, with what entering them costs.
/// </summary>
public class Config_t_scene_pay : ScriptableObject
{
    private Dictionary<uint, Item_t_scene_pay> m_configDic;
    public Item_t_scene_pay[] Array;

    public Dictionary<uint, Item_t_scene_pay> ConfigDict
    {
        get
        {
            if (m_configDic == null)
            {
                m_configDic = new Dictionary<uint, Item_t_scene_pay>();
                for (int i = 0; i < Array.Length; i++)
                {
                    m_configDic[Array[i].f_SceneID] = Array[i];
                }
            }
            return m_configDic;
        }
    }


    /// <summary>
    /// The scene the player last chose on the travel map.
    /// </summary>
    public uint CurSceneID { get; set; }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_scene_pay Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_scene_pay.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_scene_pay;
        });
    }
}
