using UnityGMClient;

namespace Common
{
    /// <summary>
    /// 网络模块接口
    /// </summary>
    public interface INetworkModule : IModule
    {
        /// 是否已经连接gate
        bool IsConnectGate();
    }
}
