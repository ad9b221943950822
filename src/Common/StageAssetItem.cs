/*
 * Loads a stage prefab from the model package. For example, SubFolder_Rank with name "x" gives
 * "Model/Stage/Rank/x", and the prefab is held as a GameObject until Dispose.
 */
using System;
using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// 场景资源
/// </summary>
public class StageAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public UnityEngine.Object Prefab;
    /// <summary>
    /// Nothing in this class assigns ConfigAsset; it is only cleared in Dispose.
    /// </summary>
    public UnityEngine.TextAsset ConfigAsset;
    public override string FullPath => $"{ModelAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ModelPackage;
        }
    }
    public StageAssetItem(string subFolder, string name)
    {
        SubFolder = subFolder;
        Name = name;
    }
    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        Prefab = req.AssetObject as UnityEngine.GameObject;
    }
    protected override void Dispose()
    {
        Prefab = null;
        ConfigAsset = null;
    }
}
}
