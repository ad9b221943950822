using System.Collections.Generic;

namespace ClientData
{
    /// <summary>
    /// The room the player is in: what room it is, the song and mode chosen, and who is in it at
    /// which place.
    /// </summary>
    public partial class ClientRoomInfo
    {
        public bool isInRoom;
        public CreateRoomType roomType;
        public int roomNum;
        public string roomName = "";
        public bool roomHasPwd;
        public int roomSceneId;
        /// <summary>
        /// The stage (t_scene) the room dances on.
        /// </summary>
        public int chooseSceneId;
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

        /// <summary>
        /// The stars of a song at a level: its easy, normal or hard star; the random song (id 0)
        /// has none.
        /// </summary>
        public int GetMusicStar(Dance.eDanceGameMode mode, SongLevel level, uint musicID)
        {
            Item_t_music config = Config_t_music.Singleton.GetConfigById(musicID);
            if (config == null)
            {
                return 0;
            }
            switch (level)
            {
                case SongLevel.Easy:
                    return config.f_Star1;
                case SongLevel.Normal:
                    return config.f_Star2;
                default:
                    return config.f_Star3;
            }
        }

        /// <summary>
        /// The stars of the room's song at its level.
        /// </summary>
        public int GetMusicStar()
        {
            return GetMusicStar(chooseGameMode, chooseGameLevel, chooseSongId);
        }

        public RoomPlayerData GetPlayerByPos(int pos)
        {
            return m_AllPlayer.Find(p => p.rolePos == pos);
        }
    }
}
