/*
 * ModelAssetHelp holds the model root "Model/" and the folder prefixes under it. The cloth,
 * material, socks and stage loaders in this namespace build their paths from the same fields.
 * ModelAssetItem joins AssetAbsPath, a prefix and a name into a path, loads it from the model
 * package, and holds the result as a GameObject until Dispose.
 */
using System;
using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// 模型资源
/// </summary>
public class ModelAssetHelp
{
    /// <summary>
    /// Every prefix ends in "/" because paths are joined with no separator between their parts.
    /// </summary>
    public static string AssetAbsPath = "Model/";       //模型资源根目录
    public static string SubFolder_Char = "Character/";       //角色资源根目录
    public static string SubFolder_Baby = "Baby/";       //宝宝资源根目录
    public static string SubFolder_Stage = "Stage/";       //场景资源根目录
    public static string SubFolder_Cloth = "Cloth/";       //服装资源根目录
    public static string SubFolder_Item = "Item/";//Item资源根目录
    public static string SubFolder_Equip = "Equip/";       //装备资源根目录
    public static string SubFolder_Material = "Material/";
    /// <summary>
    /// This prefix and the Rank, StageSpirit, Courtyard, SpiritJumpScene and SpiritBattle ones
    /// already include "Stage/". They are passed on their own, not after SubFolder_Stage: Rank with
    /// name "x" gives "Model/Stage/Rank/x".
    /// </summary>
    public static string SubFolder_Wishing = "Stage/XuYuanChi/";
    public static string SubFolder_Rank = "Stage/Rank/";       //场景资源根目录
    public static string SubFolder_StageSpirit = "Stage/Spirit/";       //场景精灵资源根目录
    public static string SubFolder_ModelSpirit = "Spirit/";   //精灵模型目录
    public static string SubFolder_Courtyard = "Stage/Courtyard/";   //庭院水滴ui粒子路径
    public static string SubFolder_Courtyard_Plant = "Stage/Courtyard/Crop/";   //庭院果子贴图世界特效路径
    public static string SubFolder_ModelOther = "other/";   //其他模型目录
    public static string SubFolder_BabyCloth="BabyCloth/";
    public static string SubFolder_Furniture="Furniture/";
    /// <summary>
    /// This value already begins with "Model/", and ClothSceneItem uses it without AssetAbsPath.
    /// Putting it after AssetAbsPath would give "Model/Model/clothscene/".
    /// </summary>
    public static string SubFolder_ClothScene = "Model/clothscene/";   //服装场景根目录
    public static string SubFolder_SpiritJumpScene = "Stage/Jinglingcheng/jinglingcheng_chuansong/";
    public static string SubFolder_SpiritBattle = "Stage/Battle/";
}

public class ModelAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public UnityEngine.Object Prefab;
    public override string FullPath => $"{ModelAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    public ModelAssetItem(string subFolder, string name)
    {
        SubFolder = subFolder;
        Name = name;
    }
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ModelPackage;
        }
    }
    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        Prefab = req.AssetObject as UnityEngine.GameObject;
    }
    protected override void Dispose()
    {
        Prefab = null;
    }       
}
}
