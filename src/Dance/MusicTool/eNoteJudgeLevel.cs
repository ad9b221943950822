using UnityEngine;

namespace Dance.MusicTool
{
    /// <summary>
    /// Ordered from worst to best, so a larger value means a better hit and levels can be compared
    /// numerically.
    /// </summary>
    public enum eNoteJudgeLevel
    {
        /// <summary>
        /// Miss
        /// </summary>
        Miss = 0,

        /// <summary>
        /// Bad
        /// </summary>
        Bad,

        /// <summary>
        /// Cool
        /// </summary>
        Cool,

        /// <summary>
        /// Great
        /// </summary>
        Great,

        /// <summary>
        /// Perfect
        /// </summary>
        Perfect
    }
}
