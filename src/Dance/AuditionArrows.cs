/*
 * Byte enums for audition arrows: the direction an arrow moves, from None to End, and the kind of
 * arrow.
 */
using UnityEngine;
using ClientData;
using Device;
using Dance.MusicTool;

namespace Dance
{
    /// <summary>
    /// 试听箭头的移动方向
    /// </summary>
    public enum AuditionArrowsDirection : byte
    {
        None,
        Up,
        Down,
        Left,
        Right,
        End,
    }

    /// <summary>
    /// Arrow 类型
    /// </summary>
    public enum AuditionArrowType:byte
    {
        /// <summary>
        /// common is 0, so it is the default arrow kind.
        /// </summary>
        common,
        reverse,
        doubleKey,
      
    }
}
