namespace Modules.UI
{
    /// <summary>
    /// 重复购买提示的种类: what the repeat-buy tip lists.
    /// </summary>
    public enum TipType
    {
        None,
        /// <summary>A mystic shop row's rewards.</summary>
        MysticShop,
        /// <summary>A limited goods' contents.</summary>
        LimitBuy,
    }
}
