namespace Modules.UI
{
    /// <summary>
    /// Tells whether the rank is drawn with one digit or two.
    /// </summary>
    public enum ERankNumType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 单位
        /// </summary>
        Single,
        /// <summary>
        /// 十位
        /// </summary>
        Double,
    }
}
