// Part of the YooAsset stand-in: the state of an operation or handle.
namespace YooAsset
{
    public enum EOperationStatus
    {
        None,
        Processing,
        Succeed,
        Failed,
    }
}
