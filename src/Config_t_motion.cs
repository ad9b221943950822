using UnityEngine;
using System.Collections.Generic;
using Common;
using ClientData;

/// <summary>
/// Quick motions.
/// </summary>
public class Config_t_motion : ScriptableObject
{
    public Item_t_motion[] Array;


    /// <summary>
    /// The motions of one type, in table order.
    /// </summary>
    public List<Item_t_motion> GetMotions(ItemBagFilter_Special motionType)
    {
        List<Item_t_motion> result = new List<Item_t_motion>();
        for (int i = 0; i < Array.Length; i++)
        {
            if (Array[i].f_motion_type == (ushort)motionType)
                result.Add(Array[i]);
        }
        return result;
    }

    /// <summary>
    /// Null until the bundle load callback runs.
    /// </summary>
    public static Config_t_motion Singleton { get; private set; }

    public static void Init()
    {
        LoadFromBundle();
    }

    static void LoadFromBundle()
    {
        NormalAssetItem assetItem = new NormalAssetItem("data/t_motion.u");
        assetItem.Load(() =>
        {
            Singleton = assetItem.AssetObj as Config_t_motion;
        });
    }
}
