/*
 * Points the base loader at the fixed path "lua/luascripts.u" in the UI package. Completion and
 * disposal do nothing, so the item holds no loaded object of its own.
 */
using UnityEngine;
using UYooAsset;
using YooAsset;

namespace Common
{
public class LuaAssetItem : LoadingBundle
{
	public AssetRequest Req { get;  private set; }


    public override string FullPath => $"lua/luascripts.u";
    protected override PackageType packageType
    {
        get
        {
            return PackageType.UIPackage;
        }
    }

    protected override void OnLoadedComplete(AssetOperationHandle req)
    {
    }
    protected override void Dispose()
    {
        
    }
}
}
