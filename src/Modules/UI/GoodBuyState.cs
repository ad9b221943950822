using ClientData;
using Device;
using Dance;
using Common;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// None is the state before purchase status is known.
    /// </summary>
    public enum GoodBuyState
    {
        None,
        /// <summary>
        /// 已购买
        /// </summary>
        Purchased,
        /// <summary>
        /// 未购买
        /// </summary>
        NoPurchase
    }
}
