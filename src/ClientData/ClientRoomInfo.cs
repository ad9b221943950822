using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// The room the player is in: what room it is, the song and mode chosen, and who is in it at
    /// which place.
    /// </summary>
    public class ClientRoomInfo
    {
        public bool isInRoom;
        public CreateRoomType roomType;
        public int roomNum;
        public string roomName = "";
        public bool roomHasPwd;
        public int roomSceneId;
        public uint bossId;
        public uint chooseSongId;
        public Dance.eDanceGameMode chooseGameMode;
        public SongLevel chooseGameLevel = SongLevel.Easy;

        private List<RoomPlayerData> m_AllPlayer = new List<RoomPlayerData>();

        public List<RoomPlayerData> AllPlayer
        {
            get { return m_AllPlayer; }
        }

        /// <summary>
        /// The own role's entry in the room.
        /// </summary>
        public RoomPlayerData meInfo
        {
            get { return GetPlayerById(ClientPlayer.Singleton.RoleInfo.RoleID); }
        }

        public RoomPlayerData GetPlayerById(uint roleId)
        {
            return m_AllPlayer.Find(p => p.roleId == roleId);
        }

        public RoomPlayerData GetPlayerByPos(int pos)
        {
            return m_AllPlayer.Find(p => p.rolePos == pos);
        }
    }
}
