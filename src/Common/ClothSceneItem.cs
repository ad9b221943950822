/*
 * Loads a clothing-scene prefab from the model package. ModelAssetHelp.SubFolder_ClothScene
 * already begins with "Model/", so no AssetAbsPath is put in front: sub folder "a/" and name "b"
 * give "Model/clothscene/a/b".
 */
using System;
using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// 服装场景
/// </summary>
public class ClothSceneItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public UnityEngine.Object Prefab;
    /// <summary>
    /// Nothing in this class assigns ConfigAsset; it is only cleared in Dispose.
    /// </summary>
    public UnityEngine.TextAsset ConfigAsset;
    public override string FullPath => $"{ModelAssetHelp.SubFolder_ClothScene}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ModelPackage;
        }
    }
    public ClothSceneItem(string subFolder, string name)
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
