using ClientData;
using Common;
using UnityGMClient;
using Device;
using Modules.Sys;

namespace Modules.UI
{
    /// <summary>
    /// 公告类型
    /// </summary>
    public enum DanceGroupTitleRewardType
    {
        /// <summary>
        /// 成员管理按钮显示
        /// </summary>
        MemberUI,
        /// <summary>
        /// 场景UI显示
        /// </summary>
        SceneUI
    }
}
