namespace Dance.MusicTool
{
    /// <summary>
    /// 音符通道类型
    /// </summary>
    public enum eDanceNoteChannel
    {
        /// <summary>
        /// 0 means no channel type.
        /// </summary>
        None = 0,
        /// <summary>
        /// 单键
        /// </summary>
        Single = 1,
        /// <summary>
        /// 长键
        /// </summary>
        Long = 2,
        /// <summary>
        /// 单滑类型 相当于单键
        /// </summary>
        DragSignle = 3,
        /// <summary>
        /// 组合键
        /// </summary>
        Slide = 4
    }

    /// <summary>
    /// 音乐通道类型 (现阶段用于动感和轨迹音乐)
    /// </summary>
    public enum eNoteChannel
    {
        /// <summary>
        /// Here Long is 3; the numbering differs from eDanceNoteChannel, where Long is 2.
        /// </summary>
        None = 0,
        /// <summary>
        /// 单键
        /// </summary>
        Single = 1,
        /// <summary>
        /// 双键
        /// </summary>
        Double = 2,
        /// <summary>
        /// 长键
        /// </summary>
        Long = 3,
        /// <summary>
        /// 滑键
        /// </summary>
        Slide = 4
    }
}
