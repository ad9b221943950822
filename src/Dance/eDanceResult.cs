using UnityEngine;
namespace Dance
{
    /// <summary>
    /// 跳舞结果
    /// </summary>
    public enum eDanceResult
    {
        /// <summary>
        /// AP
        /// </summary>
        AP,
        /// <summary>
        /// AC
        /// </summary>
        AC,
        /// <summary>
        /// Finish
        /// </summary>
        Finish,
        /// <summary>
        /// 测试方法，正常游戏结果不包括
        /// </summary>
        None,
        /// <summary>
        /// Where a dance starts: no note has lowered the result yet, so it ends as AP unless a
        /// Cool or Bad makes it AC or a miss makes it Finish. The VOS notes name it NoteNull.
        /// </summary>
        Miss,
        NoteNull = Miss,
    }
}
