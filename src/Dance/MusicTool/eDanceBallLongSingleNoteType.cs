namespace Dance.MusicTool
{
    /// <summary>
    /// 太空球长键类型
    /// </summary>
    public enum eDanceBallLongSingleNoteType
    {
        /// <summary>
        /// 应该不存在
        /// </summary>
        None = 0,
        /// <summary>
        /// 长键头部
        /// </summary>
        Head = 1,
        /// <summary>
        /// 长键简单型 没有skillid
        /// </summary>
        Simple = 2,
        /// <summary>
        /// 长键尾部
        /// </summary>
        End = 3,
    }
}
