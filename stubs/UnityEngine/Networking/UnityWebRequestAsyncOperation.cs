// Stand-in for the Unity engine's UnityWebRequestAsyncOperation: the sending of a web request,
// done when the answer is in.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() : base(false) { }
    }
}
