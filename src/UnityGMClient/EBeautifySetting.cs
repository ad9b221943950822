namespace UnityGMClient
{
    /// <summary>
    /// The slots of a role's card and show decorations; the byte value is what the server keeps.
    /// </summary>
    public enum EBeautifySetting : byte
    {
        CardUp,
        CardDown,
        CardSide,
        CardFrame,
        CardBackground,
        CardMerge,
        ChatBubble,
        ShowAction,
        ShowEffect,
        RoomAction,
        VIPShowAction,
        VIPShowEffect,
        VIPRoomAction,
        mi,
        Max
    }
}
