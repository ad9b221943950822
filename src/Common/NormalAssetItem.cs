using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// Any asset of the main package by its path, such as a table ("data/t_item.u").
/// </summary>
public class NormalAssetItem : LoadingBundle
{
    private string m_path;

    public UnityEngine.Object AssetObj { get; private set; }

    public override string FullPath => m_path;

    protected override PackageType packageType => PackageType.GamePackage;

    public NormalAssetItem(string path)
    {
        m_path = path;
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        AssetObj = req.AssetObject;
    }

    protected override void Dispose()
    {
        AssetObj = null;
    }
}
}
