/*
 * Wraps the spirit hatch welfare rows in Array as a Unity asset. Init loads
 * "data/t_activity_welfare_spirithatch.u", and the callback sets Singleton, which stays null until
 * then, or if the asset has another type.
 */
using System;
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;

public class Config_t_activity_welfare_spirithatch : ScriptableObject
{
    #region Static
    /// <summary>
    ///  单一实例
    /// </summary>
    public static Config_t_activity_welfare_spirithatch Singleton { get; private set; }
    public Item_t_activity_welfare_spirithatch[] Array;

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        LoadFromBundle();
    }

    /// <summary>
    /// 从AssetBundle中加载
    /// </summary>
    private static void LoadFromBundle()
    {
        NormalAssetItem asset = new NormalAssetItem("data/t_activity_welfare_spirithatch.u");
        asset.Load(() =>
        {
            Singleton = asset.AssetObj as Config_t_activity_welfare_spirithatch;
        });
    }
    #endregion
}
