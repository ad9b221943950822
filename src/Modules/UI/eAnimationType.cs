namespace Modules.UI
{
    /// <summary>
    /// The kinds of action card the card list tells apart, as the table's f_type numbers them
    /// (Dance.eAnimationCardType): room cards, flight, spirit mounts and cards two compose.
    /// </summary>
    public enum eAnimationType
    {
        ROOM_ANIM = Dance.eAnimationCardType.Action,
        FLY = Dance.eAnimationCardType.Wings,
        ROOM_SPIRIT = Dance.eAnimationCardType.SpriteMount,
        COMPOSE = Dance.eAnimationCardType.Couple,
    }
}
