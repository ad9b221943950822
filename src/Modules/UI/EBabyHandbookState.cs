namespace Modules.UI
{
    /// <summary>
    /// 萌娃图鉴状态, as the baby handbook shows it; the numbers are those of the server's
    /// EHandlbookState, whose values ClientBaby keeps.
    /// </summary>
    public enum EBabyHandbookState : byte
    {
        EBabyHandbookState_Locked = 0,
        EBabyHandbookState_Finished = 1,
        EBabyHandbookState_Rewarded = 2,
    }
}
