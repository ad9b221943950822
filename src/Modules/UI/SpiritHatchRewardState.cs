using UnityEngine;
using ClientData;
using Context;
using SelectRole;

namespace Modules.UI
{
    /// <summary>
    /// 许愿池奖励
    /// </summary>
    enum SpiritHatchRewardState
    {
        /// <summary>
        /// 进行中
        /// </summary>
        inProgress,
        /// <summary>
        /// 可以领取
        /// </summary>
        canReceive,
        /// <summary>
        /// 完成
        /// </summary>
        finished
    }
}
