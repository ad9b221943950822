using UnityEngine;
using Common;

namespace Dance
{
    /// <summary>
    /// Starts at 1, so the default value 0 means no beat type.
    /// </summary>
    public enum AuditionBeatType : byte
    {
        /// <summary>
        /// 向上类型的鼓
        /// </summary>
        Up = 1,
        /// <summary>
        /// 向下类型的鼓
        /// </summary>
        Down,
        /// <summary>
        /// 向左类型的鼓
        /// </summary>
        Left,
        /// <summary>
        /// 向右类型的鼓
        /// </summary>
        Right,
        /// <summary>
        /// Generic beat type that is not one of the four directions.
        /// </summary>
        Beat  
    }
}
