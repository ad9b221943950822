namespace Modules.UI
{
    /// <summary>
    /// 试穿结果: what a click on a piece of clothing did to the tried-on outfit.
    /// </summary>
    public enum TryClothType
    {
        /// <summary>Not clothing: nothing changed.</summary>
        None,
        /// <summary>Put on.</summary>
        TryOn,
        /// <summary>Taken off.</summary>
        TryOff,
        /// <summary>It can't be worn by this sex.</summary>
        Denied,
    }
}
