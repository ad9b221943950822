namespace Room
{
    /// <summary>
    /// 进入房间的参数: the stage to load, by resource and scene id, the song the room plays, and
    /// whether the room's windows open with it.
    /// </summary>
    public class RoomParam
    {
        public string m_StageName;
        public uint m_StageID;
        public string m_MusicName;
        public bool isNeedLoadUI = true;
        /// <summary>What a kind of room takes besides, set by whoever enters it.</summary>
        public RoomParamExtend extend;
    }
}
