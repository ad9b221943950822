// Part of the YooAsset stand-in: downloads the files a package lacks. The data folder holds every
// file, so there is none to download, and the download ends as soon as it begins.
namespace YooAsset
{
    public class ResourceDownloaderOperation : AsyncOperationBase
    {
        public int TotalDownloadCount { get { return 0; } }

        public long TotalDownloadBytes { get { return 0; } }

        public long CurrentDownloadBytes { get { return 0; } }

        public void BeginDownload()
        {
            if (Status == EOperationStatus.None) Begin();
        }

        protected override void Run()
        {
            Finish(null);
        }
    }
}
