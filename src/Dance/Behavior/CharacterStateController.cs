namespace Dance.Behavior
{
    /// <summary>
    /// 角色状态机: the state machine a character's animation states run under
    /// (ICharacterCostumeFun.stateController). Nothing asks it more than to be there.
    /// </summary>
    public class CharacterStateController
    {
    }
}
