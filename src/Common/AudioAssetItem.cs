using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// 声音资源: a song or a sound, by its folder and name.
/// </summary>
public class AudioAssetItem : LoadingBundle
{
    public string SubFolder;
    public string Name;
    public AudioClip Clip;

    public override string FullPath => $"{AudioAssetHelp.AssetAbsPath}{SubFolder}{Name}";

    protected override PackageType packageType => PackageType.MusicPackage;

    public AudioAssetItem(string subFolder, string name)
    {
        SubFolder = subFolder;
        Name = name;
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        Clip = req.AssetObject as AudioClip;
    }

    protected override void Dispose()
    {
        Clip = null;
    }
}
}
