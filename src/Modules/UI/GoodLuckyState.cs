namespace Modules.UI
{
    /// <summary>
    /// None means no luck result.
    /// </summary>
    public enum GoodLuckyState
    {
        None,
        /// <summary>
        /// 小幸运
        /// </summary>
        LittleLuck,
        /// <summary>
        /// 大幸运
        /// </summary>
        SuperLucky
    }
}
