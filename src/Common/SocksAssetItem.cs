/*
 * Loads a sock prefab from the model package at "Model/<sub folder><name>/<name>". On completion
 * it gathers the SkinnedInfo assets, keeping the first one per name, and takes the first
 * ClothConfigData. It also reads the main texture of the prefab's skinned mesh material and takes
 * the first Texture2D that LoadAllSync returns, if there is one.
 */
using UnityEngine;
using System;
using UYooAsset;
using YooAsset;
using System.Collections.Generic;

namespace Common
{
/// <summary>
/// 袜子资源
/// </summary>
public class SocksAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public UnityEngine.Object Prefab;
    public ClothConfigData ClothConfig;
    public Texture2D texture;
    public Texture2D texture_a;
    public Dictionary<string, SkinnedInfo> SkinnedInfoDics = new Dictionary<string, SkinnedInfo>();
    public override string FullPath => $"{ModelAssetHelp.AssetAbsPath}{SubFolder}{Name}/{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ModelPackage;
        }
    }
    public SocksAssetItem(string subFolder, string name)
    {
        SubFolder = subFolder;
        Name = name;
    }
    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        Prefab = req.AssetObject as UnityEngine.GameObject;
        // The SkinnedInfo loop and the ClothConfigData lookup follow the same steps as the
        // clothing loader, including keeping the first entry per name.
        AllAssetsOperationHandle allAssetsOperationHandle = LoadAllSync<SkinnedInfo>();
        for (int i = 0; i < allAssetsOperationHandle.AllAssetObjects.Length; i++)
        {
            var item = allAssetsOperationHandle.AllAssetObjects[i] as SkinnedInfo;
            if (!SkinnedInfoDics.ContainsKey(item.name))
                SkinnedInfoDics[item.name] = item;
        }
        AllAssetsOperationHandle allAssetsOperationHandle2 = LoadAllSync<ClothConfigData>();
        ClothConfig = allAssetsOperationHandle2.AllAssetObjects[0] as ClothConfigData;



        // GetComponent looks only at the prefab's root object. sharedMaterial reads the asset's
        // material without creating a per-renderer copy.
        var mat = (Prefab as GameObject).GetComponent<SkinnedMeshRenderer>().sharedMaterial;
        texture = mat.mainTexture as Texture2D;
        
        var allAssetsOperationHandle3 = LoadAllSync<Texture2D>();
        // texture_a stays null when no Texture2D is found; the ClothConfigData lookup above has no
        // such guard.
        if (allAssetsOperationHandle3.AllAssetObjects.Length > 0)
        {
            texture_a = allAssetsOperationHandle3.AllAssetObjects[0] as Texture2D;
        }
    }
    protected override void Dispose()
    {
        // ClothConfig and SkinnedInfoDics are not cleared here.
        Prefab = null;
        texture = null;
        texture_a = null;
    }
}
}
