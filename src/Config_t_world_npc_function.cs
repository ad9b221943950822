using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Functions that the world NPCs offer.
/// </summary>
public class Config_t_world_npc_function : ScriptableObject
{
    public Item_t_world_npc_function[] Array;

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_world_npc_function Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_world_npc_function.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_world_npc_function;
        });
    }
}
