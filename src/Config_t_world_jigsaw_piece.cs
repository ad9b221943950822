using UnityEngine;
using System.Collections.Generic;
using Common;

/// <summary>
/// Pieces of the world jigsaws.
/// </summary>
public class Config_t_world_jigsaw_piece : ScriptableObject
{
    public Item_t_world_jigsaw_piece[] Array;

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_world_jigsaw_piece Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_world_jigsaw_piece.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_world_jigsaw_piece;
        });
    }
}
