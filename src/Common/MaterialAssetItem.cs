/*
 * Loads one material from the model package. For example, SubFolder_Material "Material/" with name
 * "skin" gives "Model/Material/skin", and the material is held until Dispose.
 */
using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// 材质资源
/// </summary>
public class MaterialAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public Material material;
    public override string FullPath => $"{ModelAssetHelp.AssetAbsPath}{SubFolder}{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ModelPackage;
        }
    }
    public MaterialAssetItem(string subfolder, string name)
    {
        SubFolder = subfolder;
        Name = name;
    }
    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        // A loaded object that is not a Material leaves this field null.
        material = req.AssetObject as UnityEngine.Material;
    }
    protected override void Dispose()
    {
        material = null;
    }
}
}
