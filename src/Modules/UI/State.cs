namespace Modules.UI
{
    /// <summary>
    /// 界面状态
    /// </summary>
    internal enum State
    {
        /// <summary>
        /// Preview and Decoration are the two view states of this window.
        /// </summary>
        None = 0,
        /// <summary>
        /// 预览
        /// </summary>
        Preview = 1,
        /// <summary>
        /// 装饰
        /// </summary>
        Decoration = 2,
    }
}
