namespace UnityGMClient
{
    /// <summary>
    /// Values the server and the client share.
    /// </summary>
    public class GameDefine_Globe
    {
        /// <summary>
        /// A reply's m_nMsgCode: 0 is success, any other value names the failure.
        /// </summary>
        public enum RET_VALUE : uint
        {
            RET_SUCCEED = 0,
        }
    }
}
