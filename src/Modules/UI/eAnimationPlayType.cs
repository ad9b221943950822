namespace Modules.UI
{
    /// <summary>
    /// How an action card plays (the table's f_anim_type, numbered as Dance.eCardAnimType):
    /// PLAY_TO_BTM2 plays while the player moves.
    /// </summary>
    public enum eAnimationPlayType
    {
        PLAY_TO_BTM2 = Dance.eCardAnimType.Movable,
    }
}
