namespace UnityGMClient
{
    /// <summary>
    /// How a player left a room, as GameMsg_S2C_QuitRoomSuc.m_nQuitType gives it: normal is the
    /// player's own leaving; the others are the server's doing.
    /// </summary>
    public static class EQuitRoomType
    {
        public const byte m_c_quit_room_type_normal = 0;
        public const byte Normal = m_c_quit_room_type_normal;
    }
}
