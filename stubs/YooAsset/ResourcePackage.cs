// Part of the YooAsset stand-in: a package of assets. Its loads go through the engine's
// EngineLoop.LoadAsset, which reads the file the location names under assets/ and gives a blank
// placeholder for missing art. It counts the handles that hold each loaded asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace YooAsset
{
    public class ResourcePackage
    {
        readonly Dictionary<UnityEngine.Object, int> m_Holders = new Dictionary<UnityEngine.Object, int>();
        internal string m_Root;

        public string PackageName { get; }

        /// <summary>The version whose manifest the package has taken.</summary>
        public string PackageVersion { get; internal set; }

        internal ResourcePackage(string packageName)
        {
            PackageName = packageName;
        }

        public InitializationOperation InitializeAsync(InitializeParameters parameters)
        {
            return (InitializationOperation)new InitializationOperation(this, parameters).Begin();
        }

        public UpdatePackageVersionOperation UpdatePackageVersionAsync(bool appendTimeTicks = true, int timeout = 60)
        {
            return (UpdatePackageVersionOperation)new UpdatePackageVersionOperation(this).Begin();
        }

        public UpdatePackageManifestOperation UpdatePackageManifestAsync(string packageVersion, bool autoSaveVersion = true, int timeout = 60)
        {
            return (UpdatePackageManifestOperation)new UpdatePackageManifestOperation(this, packageVersion).Begin();
        }

        public ResourceDownloaderOperation CreateBundleDownloader(string[] locations, int downloadingMaxNumber, int failedTryAgain, int timeout = 60)
        {
            return new ResourceDownloaderOperation();
        }

        public ResourceDownloaderOperation CreateResourceDownloader(string tag, int downloadingMaxNumber, int failedTryAgain, int timeout = 60)
        {
            return new ResourceDownloaderOperation();
        }

        public ClearAllCacheFilesOperation ClearAllCacheFilesAsync()
        {
            return (ClearAllCacheFilesOperation)new ClearAllCacheFilesOperation().Begin();
        }

        public AssetOperationHandle LoadAssetSync<TObject>(string location) where TObject : UnityEngine.Object
        {
            return (AssetOperationHandle)new AssetOperationHandle(this, location, typeof(TObject)).LoadNow();
        }

        public AssetOperationHandle LoadAssetAsync<TObject>(string location) where TObject : UnityEngine.Object
        {
            return (AssetOperationHandle)new AssetOperationHandle(this, location, typeof(TObject)).Begin();
        }

        public AllAssetsOperationHandle LoadAllAssetsSync<TObject>(string location) where TObject : UnityEngine.Object
        {
            return (AllAssetsOperationHandle)new AllAssetsOperationHandle(this, location, typeof(TObject)).LoadNow();
        }

        public SceneOperationHandle LoadSceneAsync(string location, LoadSceneMode sceneMode = LoadSceneMode.Single, bool suspendLoad = false, int priority = 100)
        {
            var load = SceneManager.LoadSceneAsync(Path.GetFileNameWithoutExtension(location), sceneMode);
            return (SceneOperationHandle)new SceneOperationHandle(load).Begin();
        }

        /// <summary>Unloads the loaded assets that no handle holds any more.</summary>
        public void UnloadUnusedAssets()
        {
            foreach (var pair in new List<KeyValuePair<UnityEngine.Object, int>>(m_Holders))
            {
                if (pair.Value > 0) continue;
                m_Holders.Remove(pair.Key);
                UnityEngine.Object.DestroyImmediate(pair.Key, true);
            }
        }

        internal UnityEngine.Object[] Load(AssetInfo info)
        {
            var asset = EngineLoop.LoadAsset(info.AssetPath, info.AssetType);
            if (asset == null) return new UnityEngine.Object[0];
            m_Holders.TryGetValue(asset, out int count);
            m_Holders[asset] = count + 1;
            return new[] { asset };
        }

        internal void Return(UnityEngine.Object[] assets)
        {
            foreach (var asset in assets)
                if (m_Holders.ContainsKey(asset)) m_Holders[asset]--;
        }

        /// <summary>The version of the files the package's folder holds now: a hash of their
        /// paths, sizes and times, which changes when any file does.</summary>
        internal string ContentVersion()
        {
            if (m_Root == null) throw new InvalidOperationException("The package " + PackageName + " is not initialized");
            var files = Directory.GetFiles(m_Root, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            var list = new StringBuilder();
            foreach (var file in files)
            {
                var info = new FileInfo(file);
                list.Append(Path.GetRelativePath(m_Root, file)).Append('|').Append(info.Length).Append('|').Append(info.LastWriteTimeUtc.Ticks).Append('\n');
            }
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(list.ToString()))).Substring(0, 12).ToLowerInvariant();
        }
    }
}
