namespace Dance.MusicTool
{
    /// <summary>
    /// 击打方向
    /// </summary>
    public enum eTaikoDirection
    {
        /// <summary>
        /// Only two directions, Left 0 and Right 1.
        /// </summary>
        Left = 0,
        Right = 1,
    }
    /// <summary>
    /// 音符类型
    /// </summary>
    public enum eTaikoNoteType
    {
        Single = 0,
        Long = 1,
        Slider = 2,
    }

}
