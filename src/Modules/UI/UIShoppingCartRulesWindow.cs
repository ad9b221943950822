using Common;

namespace Modules.UI
{
    /// <summary>
    /// Values are assigned explicitly and not in declaration order; None is 2, so the default value
    /// 0 is OK.
    /// </summary>
    public enum MsgBoxType
    {
        None = 2,
        OK = 0,
        OKAndCancel = 1,

        Ad = 5,
        ScrollTip = 3,

        OKAndCancelLeftTime = 4

    }
    /// <summary>
    /// Max is the count of operation types, not an operation.
    /// </summary>
    public enum OpenShoppingCartType
    {
        /// <summary>
        /// 购买
        /// </summary>
        Buy,
        /// <summary>
        /// 全部购买
        /// </summary>
        BuyAll,
        /// <summary>
        /// 打开购物车
        /// </summary>
        OpenShoppingCart,
        /// <summary>
        /// 快速购买
        /// </summary>
        QuickBuy,
        /// <summary>
        /// 赠送
        /// </summary>
        Send,
        /// <summary>
        /// 赠送购物车
        /// </summary>
        SendShoppingCart,
        /// <summary>
        /// 全部赠送
        /// </summary>
        SendAll,
        /// <summary>
        /// 快速购买并穿戴
        /// </summary>
        QuickBuyAndUse,

        /// <summary>
        /// Add new operations above Max so it remains the count.
        /// </summary>
        Max
    }

}
