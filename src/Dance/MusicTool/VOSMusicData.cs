using System.Collections.Generic;
using UnityEngine;

namespace Dance.MusicTool
{
    /// <summary>
    /// VOS谱面数据 (AssetData/vosdata/&lt;song&gt;_vos_asset): the VOS notes of each difficulty.
    /// </summary>
    public class VOSMusicData : ScriptableObject
    {
        public List<VOSNote> EasyNotes = new List<VOSNote>();
        public List<VOSNote> NormalNotes = new List<VOSNote>();
        public List<VOSNote> HardNotes = new List<VOSNote>();

        /// <summary>The notes of a difficulty, 1 easy, 2 normal, else hard; a copy, so the controller may keep it.</summary>
        public List<VOSNote> GetScoreNotes(int difficulty)
        {
            return new List<VOSNote>(difficulty == (int)ClientData.SongLevel.Easy ? EasyNotes : difficulty == (int)ClientData.SongLevel.Normal ? NormalNotes : HardNotes);
        }
    }
}
