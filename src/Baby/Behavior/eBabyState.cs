/*
 * Baby behaviour states with explicit values; 2 is unused, so None 0 and Idle 1 are followed
 * directly by OnceAnim 3.
 */
namespace Baby.Behavior
{
    /// <summary>
    /// 萌娃状态
    /// </summary>
    public enum eBabyState
    {
        None = 0,
        Idle = 1,
        OnceAnim = 3,
        BabyFollow = 4,
        CardBegin = 5,
        CardEnd = 6,
        CardIdle = 7,
        CardMove = 8,
        DanceAnim = 9,
        DanceIdle = 10,
        DanceMiss = 11,
        BabyView = 12,
        DanceIntervalAnim = 13,
    }
}
