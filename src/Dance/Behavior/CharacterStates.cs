/*
 * State ids for characters and spirits, each with an explicit value. eCharState numbers its states
 * from 0 to 71 with no gaps, covering idle, dance, riding, flying, card and couple animations,
 * sitting, fishing, planting, pet and battle. eSpiritState runs from 0 to 4.
 */
namespace Dance.Behavior
{
    /// <summary>
    /// 角色状态
    /// </summary>
    public enum eCharState
    {
        /// <summary>
        /// None is 0, which is the value of an unset field.
        /// </summary>
        None = 0,
        Idle = 1,
        OnceAnim = 2,
        DanceAnim = 3,
        DanceIdle = 4,
        DanceMiss = 5,
        Walk = 6,
        RideIdle = 7,
        RideMove = 8,
        PassengerIdle = 9,
        PassengerMove = 10,
        Hover = 11,
        Fly = 12,
        /// <summary>
        /// Asker and receiver card states come as matched sets from 13 to 20: begin, idle, move and
        /// end for each side. Their landing states were added later, at 41 and 42.
        /// </summary>
        AskerCardAnimBegin = 13,
        AskerCardAnimIdle = 14,
        AskerCardAnimMove = 15,
        AskerCardAnimEnd = 16,
        ReceiveCardAnimBegin = 17,
        ReceiveCardAnimIdle = 18,
        ReceiveCardAnimMove = 19,
        ReceiveCardAnimEnd = 20,
        Run = 21,
        Rotate = 22,
        BeginSitDown = 23,
        SitDownIng = 24,
        EndSitDown = 25,
        LoopAnim = 26,
        /// <summary>
        /// Couple states from 27 to 30 alternate between asker and receiver, idle first and then
        /// once.
        /// </summary>
        AskerCoupleAnimIdle = 27,
        ReceiveCoupleAnimIdle = 28,
        AskerCoupleAnimOnce = 29,
        ReceiveCoupleAnimOnce = 30,
        IdolThroneCharacterState = 31,
        CostumesAnim = 32,
        OptionalAnim = 33,
        DanceOnceAnim = 34,
        HotSpringMove = 35,
        DanceIntervalAnim = 36,
        FlightHover = 37,
        FlightMove = 38,
        FlightLanding = 39,
        VehicleLanding = 40,
        AskerCardAnimLanding = 41,
        ReceiveCardAnimLanding = 42,
        Swimming = 43,
        OnceInteraction = 44,
        SitDownWheel = 45,
        SitDownSeesaw = 46,
        SitDownMuwu = 47,
        OnceInteraction2 = 48,
        SitDownCopter = 49,
        FishingSwing = 50,
        FishingIdle = 51,
        FishingComplete = 52,
        UseMagicWand = 53,
        PlantBoZhong = 54,
        PlantShouHuo = 55,
        PlantJiaoShui = 56,
        PlantChanChu = 57,
        PlantShiFei = 58,
        FumoPet = 59,
        WeishiPet = 60,
        /// <summary>
        /// Battle states take up 61 to 71, the highest values in the enum.
        /// </summary>
        BattleIdle = 61,
        BattleNormalAtk = 62,
        BattleSkillAtkstart = 63,
        BattleSkillAtk = 64,
        BattleSkillAtkEnd = 65,
        BattleShowTime = 66,
        BattleFaild = 67,
        BattleFaildIdle = 68,
        BattleShowTimeDaiJi = 69,
        BattleShowTimeQiShou = 70,
        BattleShowTimeJieShu = 71,
    }

    /// <summary>
    /// 精灵状态
    /// </summary>
    public enum eSpiritState
    {
        /// <summary>
        /// None is 0, which is the value of an unset field.
        /// </summary>
        None = 0,
        SpiritIdle = 1,
        SpiritFollow = 2,
        SpiritMove = 3,
        SpiritOnceAnim = 4,
    }
}
