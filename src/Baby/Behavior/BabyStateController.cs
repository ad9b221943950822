namespace Baby.Behavior
{
    /// <summary>
    /// 萌娃服装动画状态机: the state machine a baby's costume animation runs under
    /// (IBabyCostumeFun.StateController). Nothing asks it more than to be there.
    /// </summary>
    public class BabyStateController
    {
    }
}
