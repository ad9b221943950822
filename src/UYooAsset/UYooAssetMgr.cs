/*
 * Loads assets and scenes from three YooAsset resource packages (main, art and music), and brings
 * those packages up at startup. Init installs YooAssetBundleLoader as the shared loader and reads
 * the streaming-asset catalog. It then runs one coroutine per package, which initializes the
 * package against the host server and updates its version and manifest. The three coroutines share
 * allPackageSuccess and a completion counter; when the third one finishes, the success flag goes
 * to listeners added through AddInitListener. Package maps a PackageType to its ResourcePackage,
 * so the load calls only work after the matching Init coroutine has created that package.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityGMClient.Network.Utility;
using UYooAsset;
using Object = UnityEngine.Object;
using YooAsset;

namespace UYooAsset
{
    public class YooAssetBundleLoader : YooAssetLoadAot
    {
        /// <summary>
        /// Starts an asynchronous load of path as a UnityEngine.Object from the chosen package and
        /// hands the handle to callback once the load completes.
        /// </summary>
        public override void LoadAsync(string path, PackageType packagePype, Action<AssetOperationHandle> callback,
            bool askRetryOnFail = false)
        {
            var package = YooAssetMgr.Singleton.Package(packagePype);
            AssetOperationHandle handle = package.LoadAssetAsync<UnityEngine.Object>(path);
            handle.Completed += handleAsset =>
            {
                // An exception thrown by the callback is logged with the asset path instead of
                // escaping the completion event.
                try
                {
                    callback.Invoke(handle);
                }
                catch (Exception e)
                {
                    Debug.LogError("load exception assetPath:" + handle.GetAssetInfo().AssetPath + " exception:" + e);
                }
            };
        }

        public override void LoadSync(string path, PackageType packagePype, Action<AssetOperationHandle> callback,
            bool askRetryOnFail = false)
        {
            var package = YooAssetMgr.Singleton.Package(packagePype);
            // The load is synchronous, so the callback runs before LoadSync returns.
            AssetOperationHandle handle = package.LoadAssetSync<UnityEngine.Object>(path);
            try
            {
                callback.Invoke(handle);
            }
            catch (Exception e)
            {
                Debug.LogError("load exception assetPath:" + handle.GetAssetInfo().AssetPath + " exception:" + e);
            }
        }

        public override void LoadSceneAsync(string path, PackageType packagePype, Action<SceneOperationHandle> callback,
            bool askRetryOnFail = false)
        {
            var package = YooAssetMgr.Singleton.Package(packagePype);
            // The scene is added to the scenes already loaded rather than replacing them; unlike
            // the asset loads, an exception from callback is not caught here.
            SceneOperationHandle handle = package.LoadSceneAsync(path, LoadSceneMode.Additive, false, 100);
            handle.Completed += handleAsset => { callback.Invoke(handle); };
        }

        /// <summary>
        /// Returns the handle directly; the caller reads the loaded assets from it.
        /// </summary>
        public override AllAssetsOperationHandle LoadAllSync<TObject>(string path, PackageType packagePype)
        {
            var package = YooAssetMgr.Singleton.Package(packagePype);
            return package.LoadAllAssetsSync<TObject>(path);
        }

        public override void UnloadAllAssets(PackageType package = PackageType.AllPackageType)
        {
            YooAssetMgr.Singleton.UnloadAllAssets(package);
        }
    }

    public class YooAssetMgr : CSingleton<YooAssetMgr>
    {
        /// <summary>
        /// Keys are catalog entries without extension. The dictionary is static, so every
        /// query-services instance shares it, and LoadStreamingAssetKeys fills it.
        /// </summary>
        static Dictionary<string, bool> streamingAssetKeys = new Dictionary<string, bool>();

        private class QueryStreamingAssetsFileServices : IQueryServices
        {
            /// <summary>
            /// Reports whether a file ships in streaming assets by matching its name without
            /// extension against the catalog keys; for example, "ui_main.bundle" is looked up as
            /// "ui_main".
            /// </summary>
            public bool QueryStreamingAssets(string fileName)
            {
                return streamingAssetKeys.ContainsKey(Path.GetFileNameWithoutExtension(fileName));
            }

            public bool DownloadIsZip(string packName)
            {
                // Only these three package names report true; any other name returns false.
                if (packName == "MainPackage" || packName=="ArtPackage" || packName=="MusicPackage")
                {
                    Debug.Log("==IsZip=>" + packName);
                    return true;
                }

                return false;

            }
        }

        private ResourcePackage mainPackage;
        public ResourcePackage artPackage;
        private ResourcePackage musicPackage;
        
        /// <summary>
        /// Holds each manifest-update operation as it is created, so InitProgress can sum their
        /// progress; its capacity is the package count.
        /// </summary>
        List<UpdatePackageManifestOperation> updateManifests=new List<UpdatePackageManifestOperation>(totalPack);
        /// <summary>
        /// Shared by all three init coroutines: any failed initialization or update sets it to
        /// false, and nothing sets it back to true.
        /// </summary>
        bool allPackageSuccess=true;
        YooAssetPreDownLoad preDownload;
        private event Action<bool> initFinish;
        private const int totalPack = 3;
        /// <summary>
        /// Counts finished init coroutines; InitCompleted fires the listeners when the count
        /// reaches totalPack.
        /// </summary>
        private int comlpetedCount;

        private const string VersionSuffix = "_ver";

        private const string VersionIndex = "PackageVersionIndex";

        public void Init()
        {
            // The loader must be in place before callers use YooAssetLoadAot.Single, and the
            // catalog must be loaded before any package asks QueryStreamingAssets.
            YooAssetLoadAot.Single = new YooAssetBundleLoader();
            LoadStreamingAssetKeys();
            YooAssets.Initialize();
            
            preDownload = new YooAssetPreDownLoad();

            bool isForceUpdateVersion = ForceUpdateVersion();
            
            // The three coroutines run concurrently on the shared MonoBehaviour; their finishing
            // order does not matter, because InitCompleted only counts them.
            GameDefine.Mono.StartCoroutine(InitMain(isForceUpdateVersion));
            GameDefine.Mono.StartCoroutine(InitArt(isForceUpdateVersion));
            GameDefine.Mono.StartCoroutine(InitMusic(isForceUpdateVersion));
        }

        /// <summary>
        /// Decides whether each package's version is fetched from the server again or reused from
        /// PlayerPrefs.
        /// </summary>
        private bool ForceUpdateVersion()
        {
            //编辑器下  或者 只加载本地测试资源
            if (Main.resLoadType == ResLoadType.EditorSimulate)
                return true;

            // InitCompleted writes the stored index only after every package succeeded, so a
            // matching value means an earlier launch with this commonVersion updated all packages.
            // Example: stored "1.2" with commonVersion "1.2" returns false, while an empty stored
            // value returns true.
            string updateTag = PlayerPrefs.GetString(VersionIndex, "");
            //如果2个相等 则表示不使用强更
            if (!string.IsNullOrEmpty(updateTag) && updateTag == Main.commonVersion)
                return false;

            return true;
        }
        
        public void AddInitListener(Action<bool> _initFinish)
        {
            initFinish += _initFinish;
        }

        public void RemoveInitListener(Action<bool> _initFinish)
        {
            initFinish-=_initFinish;
        }

        void LoadStreamingAssetKeys()
        {
            // Reads the BundleCatalog text resource line by line, one key per line, trimming
            // trailing whitespace such as a carriage return.
            TextAsset asset = Resources.Load<TextAsset>("BundleCatalog");
            using (MemoryStream ms = new MemoryStream(asset.bytes))
            {
                using (StreamReader sr = new StreamReader(ms, new UTF8Encoding(false)))
                {
                    while (sr.EndOfStream == false)
                    {
                        string key = sr.ReadLine();
                        // Dictionary.Add throws on a repeated key, so the catalog must hold each
                        // name only once.
                        streamingAssetKeys.Add(key.TrimEnd(), true);
                    }
                }
            }
        }

        public IEnumerator InitMain(bool foceUpdate)
        {
            // The main package is set as YooAssets' default package as soon as it is created.
            mainPackage = YooAssets.CreatePackage("MainPackage");
            YooAssets.SetDefaultPackage(mainPackage);
            // With local assets, the main package is built in editor simulate mode and gets no
            // version or manifest update.
            if (GameConfig.UseLocalAsset)
            {
                yield return InitializeYooAsset(mainPackage, "MainPackage");
            }
            else
            {
                yield return InitializeYooAssetHost(mainPackage,  GameDefine.YooAssetUrl(false, true) + "main");
                yield return UpdatePackage(mainPackage, foceUpdate);
            }

            InitCompleted();

        }
        
        public IEnumerator InitArt(bool foceUpdate)
        {
            artPackage = YooAssets.CreatePackage("ArtPackage");
            yield return InitializeYooAssetHost(artPackage,  GameDefine.YooAssetUrl(false, true) + "art");
            yield return UpdatePackage(artPackage, foceUpdate);
            InitCompleted();
        }

        public IEnumerator InitMusic(bool foceUpdate)
        {
            
            musicPackage = YooAssets.CreatePackage("MusicPackage");
            yield return InitializeYooAssetHost(musicPackage,  GameDefine.YooAssetUrl(false, true) + "music");
            yield return UpdatePackage(musicPackage, foceUpdate);
            InitCompleted();
        }

        void InitCompleted()
        {
            comlpetedCount++;
            // Only the call that brings the count to exactly totalPack reports. For example, after
            // main and music finish the count is 2, and nothing fires until art completes.
            if (comlpetedCount == totalPack)
            {
                // Saving commonVersion lets the next launch skip the forced version query, as
                // checked in ForceUpdateVersion.
                if (allPackageSuccess)
                    PlayerPrefs.SetString(VersionIndex,Main.commonVersion);

                // Listeners receive false if any package failed; initFinish needs at least one
                // subscriber by this point.
                initFinish(allPackageSuccess);
            }
        }

        IEnumerator InitializeYooAsset(ResourcePackage package, string PackName)
        {
            var initParameters = new EditorSimulateModeParameters();
            // Runs a simulated build for the named package and uses its manifest, so no server is
            // contacted.
            initParameters.SimulateManifestFilePath = EditorSimulateModeHelper.SimulateBuild(PackName);
            yield return package.InitializeAsync(initParameters);
        }

        IEnumerator InitializeYooAssetOfflineMain(ResourcePackage package)
        {
            var initParameters = new OfflinePlayModeParameters();
            yield return package.InitializeAsync(initParameters);
        }

        IEnumerator InitializeYooAssetHost(ResourcePackage package, String url)
        {
            var initParameters = new HostPlayModeParameters();
            // Points both the default and the fallback host at the same url, and lets the query
            // services decide which files come from streaming assets.
            initParameters.QueryServices = new QueryStreamingAssetsFileServices();
            initParameters.DefaultHostServer = url;
            initParameters.FallbackHostServer = url;
            InitializationOperation initOperation = package.InitializeAsync(initParameters);
            yield return initOperation;

            // A failed initialization only clears the shared flag; the calling coroutine still
            // runs UpdatePackage afterwards.
            if (initOperation.Status != EOperationStatus.Succeed)
            {
                allPackageSuccess = false;
                Debug.LogError("资源包初始化失败：" + initOperation.Error);
            }
        }

      

        private IEnumerator UpdatePackage(ResourcePackage package, bool foceUpdate)
        {

            // The version is cached per package under its name plus "_ver", for example
            // "ArtPackage_ver".
            string version= PlayerPrefs.GetString(package.PackageName + VersionSuffix, "");
            //强制更新version
            if (foceUpdate || string.IsNullOrEmpty(version) )
            {
                UpdatePackageVersionOperation updateVersion =package.UpdatePackageVersionAsync(true,60);
                yield return updateVersion;

                if (updateVersion.Status != EOperationStatus.Succeed)
                {

                    Debug.LogError("更新Version失败:" + updateVersion.Error+"packageName:"+package.PackageName);
                    allPackageSuccess = false;
                    yield break;
                }

                version=updateVersion.PackageVersion;
                PlayerPrefs.SetString(package.PackageName+VersionSuffix, version);
            }


            // The operation goes into updateManifests before it is awaited, so InitProgress can
            // see its progress while it runs.
            UpdatePackageManifestOperation updateMainfest =package.UpdatePackageManifestAsync(version, true,60);
            updateManifests.Add(updateMainfest);
            yield return updateMainfest;

            if (updateMainfest.Status != EOperationStatus.Succeed)
            {
                // A failure after a forced version fetch marks the package as failed. With a
                // cached version, the cache is cleared and the update is rerun once with forcing
                // on, so the version is fetched fresh; that inner call is forced and so cannot
                // recurse again.
                if (foceUpdate)
                {
                    allPackageSuccess = false;
                    Debug.LogError("更新Manifest失败:packageName:" + package.PackageName);
                }
                else
                {
                    PlayerPrefs.SetString(package.PackageName + VersionSuffix,"");
                    yield return UpdatePackage(package, true);
                    Debug.Log("更新Manifest失败再次重试:packageName:" + package.PackageName);
                }
            }
            
        }

        public float InitProgress()
        {
           
            // Averages manifest-update progress over totalPack, counting a package whose manifest
            // update has not started as zero. Example: two manifests at 1.0 and none yet for the
            // third gives 2/3, about 0.67.
            float progress = 0f;
            foreach (var updateMainfest in updateManifests)
			{
                
                progress+=updateMainfest.Progress;
            }
            progress /= totalPack;
            
            return progress;
        }

        /// <summary>
        /// Passes the call to the pre-downloader created in Init; before Init, act is not invoked.
        /// </summary>
        public void StartTotalSize(bool downloadAll, Action<int, long> act)
        {
            if(preDownload!=null)
            {
                preDownload.StartTotalSize(downloadAll, act);
            }
        }


        public void StartDownload()
        {
            if (preDownload != null)
            {
                preDownload.StartDownload();
            }
        }

        /// <summary>
        /// Returns 0, with downSize 0, when no pre-downloader exists.
        /// </summary>
        public float DownloadProgress(out long downSize)
        {
            downSize = 0;
            if (preDownload!=null)
            {
                return preDownload.Progress(out downSize);
            }

            return 0;
        }

        #region Interface

        /// <summary>
        /// Any other value, including AllPackageType, throws NotImplementedException; the result is
        /// null if that package's init coroutine has not created it yet.
        /// </summary>
        public ResourcePackage Package(PackageType packagePype)
        {
            ResourcePackage package = null;
            switch (packagePype)
            {
                case PackageType.GamePackage:
                    package = mainPackage;
                    break;
                case PackageType.ArtPackage:
                    package = artPackage;
                    break;
                case PackageType.MusicPackage:
                    package = musicPackage;
                    break;
                default:
                    throw new NotImplementedException();
            }

            return package;
        }

        public void UnloadAllAssets(PackageType package = PackageType.AllPackageType)
        {
            PackageType types = PackageType.AllPackageType;
            // The same test guards all three calls, so any requested type that AllPackageType
            // contains unloads unused assets in all three packages.
            if (types.HasFlag(package))
                mainPackage.UnloadUnusedAssets();
            if (types.HasFlag(package))
                artPackage.UnloadUnusedAssets();
            if (types.HasFlag(package))
                musicPackage.UnloadUnusedAssets();
        }
        /// <summary>
        /// 清理缓存文件
        /// </summary>
        public void ClearAllCache(Action clearDoneActOnce)
        {
            // Runs on the shared MonoBehaviour; the callback fires once, after all three caches
            // are cleared.
            GameDefine.Mono.StartCoroutine(DoClearAllCache(clearDoneActOnce));
        }

        IEnumerator DoClearAllCache(Action clearDoneAct)
        {
            // The packages are cleared one after another, each awaited before the next starts.
            yield return mainPackage.ClearAllCacheFilesAsync();
            yield return artPackage.ClearAllCacheFilesAsync();
            yield return musicPackage.ClearAllCacheFilesAsync();
            clearDoneAct();
        }

        #endregion
    }
}
