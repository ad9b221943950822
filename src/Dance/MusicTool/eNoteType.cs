namespace Dance.MusicTool
{
    public enum eNoteType
    {
        None = 0,

        /// <summary>
        /// 普通音符
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 歇拍
        /// </summary>
        Rest = 2,

        /// <summary>
        /// 关键音符，客户端用于震动和表现
        /// </summary>
        Critical = 3,

        /// <summary>
        /// 高亮显示，客户端用于展现
        /// </summary>
        Showtime = 4,
    }
}
