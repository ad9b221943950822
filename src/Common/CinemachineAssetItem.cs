/*
 * Describes one camera-animation prefab fetched from the activity package through the
 * LoadingBundle base. Its path joins CinemachineAssetHelp.AssetAbsPath, the sub folder, an
 * optional parent folder and the name, and the loaded object is held as a GameObject until Dispose
 * clears it.
 */
using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// 镜头动画资源
/// </summary>
public class CinemachineAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public string ParentFolder;
    public GameObject prefab;
    public override string FullPath => $"{CinemachineAssetHelp.AssetAbsPath}{SubFolder}{ParentFolder}/{Name}";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.ActivityPackage;
        }
    }
    public CinemachineAssetItem(string subFolder, string name)
    {
        SubFolder = subFolder;
        Name = name;
    }
    /// <summary>
    /// ParentFolder sits between SubFolder and "/Name" in FullPath, so set it before the path is
    /// used. Returning this lets the call be chained onto the constructor.
    /// </summary>
    public CinemachineAssetItem SetParentFolder(string _data)
    {
        ParentFolder = _data;
        return this;
    }
    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        prefab = req.AssetObject as GameObject;
    }

    protected override void Dispose()
    {
        prefab = null;
    }

}
}
