// Part of the YooAsset stand-in: clears a package's downloaded files, of which there are none.
namespace YooAsset
{
    public class ClearAllCacheFilesOperation : AsyncOperationBase
    {
        protected override void Run()
        {
            Finish(null);
        }
    }
}
