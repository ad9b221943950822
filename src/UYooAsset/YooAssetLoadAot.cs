using System;
using YooAsset;

namespace UYooAsset
{
    /// <summary>
    /// The loader the asset items go through; the asset manager sets Single to its YooAsset
    /// loader when it starts.
    /// </summary>
    public abstract class YooAssetLoadAot
    {
        public static YooAssetLoadAot Single;

        public abstract void LoadAsync(string path, PackageType packagePype, Action<AssetOperationHandle> callback,
            bool askRetryOnFail = false);

        public abstract void LoadSync(string path, PackageType packagePype, Action<AssetOperationHandle> callback,
            bool askRetryOnFail = false);

        public abstract void LoadSceneAsync(string path, PackageType packagePype, Action<SceneOperationHandle> callback,
            bool askRetryOnFail = false);

        public abstract AllAssetsOperationHandle LoadAllSync<TObject>(string path, PackageType packagePype)
            where TObject : UnityEngine.Object;

        public abstract void UnloadAllAssets(PackageType package = PackageType.AllPackageType);
    }
}
