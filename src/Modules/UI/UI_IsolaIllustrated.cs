using ClientData;
using Common;
using Device;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// Order follows progress: not reached, reached and unclaimed, then claimed.
    /// </summary>
    public enum IllRewardState
    {
        /// <summary>
        /// 未达成，未领取
        /// </summary>
        UnCanGet,
        /// <summary>
        /// 达成,未领取
        /// </summary>
        CanGet,
        /// <summary>
        /// 已领取
        /// </summary>
        HasGet
    }

    /// <summary>
    /// 星缘地图的枚举类型
    /// </summary>
    public enum EComeAcrossHeadType
    {
        /// <summary>
        /// Tells whether the head shown belongs to the player or to another player.
        /// </summary>
        Mine,
        Other
    }
}
