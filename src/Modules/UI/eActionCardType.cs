namespace Modules.UI
{
    /// <summary>
    /// 动作卡类型: the action card window's tags, in their order, and the card table's f_type.
    /// </summary>
    public enum eActionCardType
    {
        Action = 0,
        Fly = 1,
        /// <summary>坐骑: the table's f_type 2.</summary>
        Mount = 2,
        SpriteMount = 3,
        Couple = 4,
        /// <summary>Its tag shows the exclusive mounts.</summary>
        Baby = 5,
        LoversAnim = 6,
        HotSpring = 7,
        ExclusiveMount = 8,
    }
}
