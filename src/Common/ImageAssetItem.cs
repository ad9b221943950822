using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
/// <summary>
/// A texture under "Image/": a folder such as "UI_BG/" or "ItemIcon/" and the texture's name.
/// It loads at once unless bAsyncLoad asks for the next frame. The other options say how the
/// texture is used (kept past the window, on a popup, shared, in HD, at native size); they are
/// kept on the item.
/// </summary>
public class ImageAssetItem : LoadingBundle
{
    public static string AssetAbsPath = "Image/";

    public string Path;
    public string Name;
    public bool DontDestroy;
    public bool IsPopWnd;
    public bool IsShare;
    public bool IsConvertHD;
    public bool ChangeNative;
    private bool m_bAsyncLoad;

    public Texture2D TexObject { get; private set; }

    public override string FullPath => $"{AssetAbsPath}{Path.TrimEnd('/')}/{Name}";

    protected override PackageType packageType => PackageType.UIPackage;

    protected override bool AsyncMode => m_bAsyncLoad;

    public ImageAssetItem(string strPath, string strName, bool bDontDestroy = false, bool isPopWnd = false,
        bool isShare = false, bool isConvertHD = false, bool changeNative = false, bool bAsyncLoad = false)
    {
        Path = strPath;
        Name = strName;
        DontDestroy = bDontDestroy;
        IsPopWnd = isPopWnd;
        IsShare = isShare;
        IsConvertHD = isConvertHD;
        ChangeNative = changeNative;
        m_bAsyncLoad = bAsyncLoad;
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
        TexObject = req.AssetObject as Texture2D;
    }

    protected override void Dispose()
    {
        TexObject = null;
    }
}
}
