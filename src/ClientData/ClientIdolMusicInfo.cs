namespace ClientData
{
    /// <summary>
    /// A song of the idol compete: its table row, mode, level, stars and whether the role has
    /// danced it.
    /// </summary>
    public class ClientIdolMusicInfo
    {
        public uint musicId;
        public Item_t_music musicItem;
        public string name = "";
        public Dance.eDanceGameMode mode;
        public int level;
        public uint star;
        public bool isFinish;
    }
}
