using System.Collections;
using UnityGMClient.Network.Utility;
using UYooAsset;

namespace Modules.UI
{
    /// <summary>
    /// The download of the game's resources ahead of need, offered by the settings: Show asks the
    /// asset manager what is left to download, and asks the player, with its size, whether to
    /// download it; the loading window then shows how far the download is. The handler hears when
    /// the resources are all there, or that the player said no.
    /// </summary>
    public class UI_DownloadBundleWnd
    {
        public interface IHandler
        {
            void OnFinished();
            void OnCancel();
        }

        public static void Show(IHandler handler, bool downloadAll)
        {
            CSingleton<YooAssetMgr>.Singleton.StartTotalSize(downloadAll, (count, size) =>
            {
                if (count == 0)
                {
                    handler.OnFinished();
                    return;
                }
                UIMessageMgr.ShowMessageBoxOKCancel(string.Format("{0}{1:F2}MB", LocalizeScript.CheckNewRes(), size / 1048576f),
                    () => UICoroutine.uiCoroutine.StartCoroutine(Download(handler)),
                    handler.OnCancel);
            });
        }

        private static IEnumerator Download(IHandler handler)
        {
            CSingleton<YooAssetMgr>.Singleton.StartDownload();
            long size;
            float progress = CSingleton<YooAssetMgr>.Singleton.DownloadProgress(out size);
            while (progress < 1f)
            {
                UIMessageMgr.ShowLoadingWnd(progress * 100f, false);
                yield return null;
                progress = CSingleton<YooAssetMgr>.Singleton.DownloadProgress(out size);
            }
            UIMessageMgr.ShowLoadingWnd(100f, true);
            handler.OnFinished();
        }
    }
}
