namespace Modules.UI
{
    /// <summary>
    /// The rooms an action card is kept for (the table's f_room_type): 0 plays anywhere; any
    /// other value marks a card of special rooms, such as a couple's.
    /// </summary>
    public enum eAnimationRoomType
    {
        ROOM_NORMAL = 0,
    }
}
