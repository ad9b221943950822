using Common;
using UnityEngine;
using ClientData;
using Device;
using Dance.MusicTool;

namespace Dance
{
    /// <summary>
    /// 试听关卡状态
    /// </summary>
    public enum AuditionLevelState : byte
    {
        /// <summary>
        /// 等待状态
        /// </summary>
        Wait = 0,
        /// <summary>
        /// 第一关
        /// </summary>
        Level1,
        /// <summary>
        /// 第二关
        /// </summary>
        Level2,
        /// <summary>
        /// 第三关
        /// </summary>
        Level3,
        /// <summary>
        /// 第四关
        /// </summary>
        Level4,
        /// <summary>
        /// 第五关
        /// </summary>
        Level5,
        /// <summary>
        /// 第六关
        /// </summary>
        Level6,
        /// <summary>
        /// 第七关
        /// </summary>
        Level7,
        /// <summary>
        /// 第八关
        /// </summary>
        Level8,
        /// <summary>
        /// 第九关
        /// </summary>
        Level9,
        /// <summary>
        /// 第十关
        /// </summary>
        Level10,
        /// <summary>
        /// 第十一关
        /// </summary>
        Level11,
    }

}
