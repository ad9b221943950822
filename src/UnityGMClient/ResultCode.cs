namespace UnityGMClient
{
    /// <summary>
    /// A reply's result code: 0 is success, any other is the key of the error's text.
    /// </summary>
    public enum ResultCode : uint
    {
        Success = 0,
    }
}
