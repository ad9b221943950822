/*
 * Measures and then downloads bundles for the three packages held by YooAssetMgr. StartTotalSize
 * creates one downloader per package and adds their file counts and byte sizes into the totals.
 * StartDownload begins every stored downloader, and Progress sums their downloaded bytes against
 * the total. StartTotalSize must run before StartDownload, and the packages must already be
 * initialized, because the downloaders are created from them.
 */
using System;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;
using YooAsset;

namespace UYooAsset
{
    public class YooAssetPreDownLoad
    {
        /// <summary>
        /// Passed to each downloader as its limit on concurrent downloads.
        /// </summary>
        public int DownloadingMaxNum { get; set; } = 16;

        /// <summary>
        /// 失败尝试次数
        /// </summary>
        public int FailedTryAgain { get; set; } = 3;

        /// <summary>
        /// 当前下载个数
        /// </summary>
        public int CurrentDownloadCount { private set; get; }

        /// <summary>
        /// 总下载个数
        /// </summary>
        public int TotalDownloadCount { private set; get; }
        
        /// <summary>
        /// 当前下载大小（单位：字节）
        /// </summary>
        public long CurrrentDownloadSize { private set; get; }

        /// <summary>
        /// 总下载大小（单位：字节）
        /// </summary>
        public long TotalDownloadSize { private set; get; }
        
        
        private List<ResourceDownloaderOperation> downloaders=new List<ResourceDownloaderOperation>();

        public const string InvalidTag = "Invalid";
        
        /// <summary>
        /// Creates a downloader limited to the bundles the given locations need, with a 60 second
        /// timeout, and adds its file count and size to the running totals.
        /// </summary>
        void CreateDownloadAndGetSize(PackageType packageType, string[] locations)
        {
            var downloader =
                YooAssetMgr.Singleton.Package(packageType).CreateBundleDownloader(locations, DownloadingMaxNum, FailedTryAgain,60);
            
            TotalDownloadCount += downloader.TotalDownloadCount;
            TotalDownloadSize += downloader.TotalDownloadBytes;
            downloaders.Add(downloader);
        }
        
        /// <summary>
        /// Builds the downloader from the InvalidTag tag rather than from locations, and also adds
        /// its count and size to the totals.
        /// </summary>
        void CreateAllDownloadAndGetSize(PackageType packageType, string[] locations)
        {
            ResourceDownloaderOperation downloader =
                YooAssetMgr.Singleton.Package(packageType).CreateResourceDownloader(InvalidTag,DownloadingMaxNum, FailedTryAgain,60);
            
            TotalDownloadCount += downloader.TotalDownloadCount;
            TotalDownloadSize += downloader.TotalDownloadBytes;
            downloaders.Add(downloader);
        }

        public void StartTotalSize(bool downloadAll, Action<int, long> act)
        {

            // The totals start from zero here, so act receives the counts from this call's
            // downloaders.
            TotalDownloadCount = 0;
            TotalDownloadSize = 0;

            if(downloadAll)
            {
                CreateAllDownloadAndGetSize(PackageType.GamePackage, YooAssetPreDownloadConfig.LoginDownloadMain);
                CreateAllDownloadAndGetSize(PackageType.ArtPackage, YooAssetPreDownloadConfig.LoginDownloadArt);
                CreateAllDownloadAndGetSize(PackageType.MusicPackage, YooAssetPreDownloadConfig.LoginDownloadMusic);
            }
            else
            {
                
                CreateDownloadAndGetSize(PackageType.GamePackage, YooAssetPreDownloadConfig.LoginDownloadMain);
                CreateDownloadAndGetSize(PackageType.ArtPackage, YooAssetPreDownloadConfig.LoginDownloadArt);
                CreateDownloadAndGetSize(PackageType.MusicPackage, YooAssetPreDownloadConfig.LoginDownloadMusic);
            }

            // act receives the file count and the byte total, for example 120 files and 52,428,800
            // bytes for 50 MB.
            act?.Invoke(TotalDownloadCount, TotalDownloadSize);
            
            UnityEngine.Debug.Log("download count:" + TotalDownloadCount);
            UnityEngine.Debug.Log("download size:" + TotalDownloadSize);
        }

        public void StartDownload()
        {
            foreach (var item in downloaders)
            {
                item.BeginDownload();
            }
        }


        public float Progress(out long curDownSize)
        {
            // Recomputed from scratch on each call by summing every downloader's current bytes;
            // for example, 10 MB of 40 MB returns 0.25. When TotalDownloadSize is zero, the float
            // division yields NaN.
            CurrrentDownloadSize = 0;
            foreach (var item in downloaders)
            {
                CurrrentDownloadSize += item.CurrentDownloadBytes;
            }

            curDownSize = CurrrentDownloadSize;
            return (float) CurrrentDownloadSize / TotalDownloadSize;
        }
}
}
