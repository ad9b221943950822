/*
 * Download progress from None, through CheckSuccess and DownloadBundle, to DownloadFinished.
 */
namespace Modules.UI
{
    public enum DownloadState
    {
        None,
        CheckSuccess,

        DownloadBundle,
        DownloadFinished,
    }
}
