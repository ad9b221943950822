/*
 * Action-card kinds numbered from 1, and the three ways a card's animation plays: once, stay or
 * movable.
 */
namespace Dance
{
    /// <summary>
    /// 动作卡类型
    /// </summary>
    public enum eAnimationCardType
    {
        /// <summary>
        /// No member of either enum is 0, so a default value matches none of them.
        /// </summary>
        Action = 1,
        Vehicle = 2,
        Wings = 3,
        SpriteMount = 4,
        Couple = 5,
        Baby = 6,
        Child = 7,
        HotSpring = 8,
        LoversAnim = 9,
    }

    /// <summary>
    /// 动作卡播放方式
    /// </summary>
    public enum eCardAnimType
    {
        Once = 1,
        Stay = 2,
        Movable = 3,
    }
}
