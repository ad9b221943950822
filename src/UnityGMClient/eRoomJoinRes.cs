namespace UnityGMClient
{
    /// <summary>
    /// The result code of a request to join a party room; 0 is success, any other code is a
    /// message id.
    /// </summary>
    public enum eRoomJoinRes : uint
    {
        RoomJoinRes_Success = 0,
    }
}
