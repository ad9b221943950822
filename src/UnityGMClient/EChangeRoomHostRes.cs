namespace UnityGMClient
{
    /// <summary>
    /// Why the room could not be handed to another player; each name is also the key of its
    /// message.
    /// </summary>
    public enum EChangeRoomHostRes : byte
    {
        Change_Success = 0,
        Change_NotInRoom = 1,
        Change_NotHost = 2,
        Change_NoPlayer = 3,
        Change_InDancing = 4,
    }
}
