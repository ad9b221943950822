using System.Collections.Generic;
using ClientData;

namespace Dance
{
    /// <summary>
    /// 开始跳舞的参数: the song, the stage and its camera effects, the difficulty star, the kind of
    /// game and who dances.
    /// </summary>
    public class DanceParameter
    {
        public uint MusicID;
        public string StageName;
        public ushort CameraEffects;
        public byte difficulty = 1;
        public uint BossId;
        public eDanceGameType gameType = eDanceGameType.Common;
        public List<RoomPlayerData> DancePlayerDataList = new List<RoomPlayerData>();
    }
}
