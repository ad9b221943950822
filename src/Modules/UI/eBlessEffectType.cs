namespace Modules.UI
{
    /// <summary>
    /// 守护神祝福效果: what one entry of the guardian angel's level blessing gives.
    /// </summary>
    public enum eBlessEffectType
    {
        None = 0,
        BlessEffect_Gold,
        BlessEffect_Exp,
        BlessEffect_DanceGroupIcon,
        BlessEffect_Base,
        BlessEffect_GodTree,
        BlessEffect_HotSpring,
        BlessEffect_BlessingBag,
    }
}
