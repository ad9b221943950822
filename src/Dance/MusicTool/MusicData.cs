using System.Collections.Generic;
using UnityEngine;

namespace Dance.MusicTool
{
    /// <summary>
    /// 歌曲谱面数据 (AssetData/Music/&lt;song&gt;_asset): the song's tempo and beat times, the bubble
    /// notes of each difficulty, and the best score of each mode and difficulty that the screens
    /// show as targets.
    /// </summary>
    public class MusicData : ScriptableObject
    {
        public float BPM;
        /// <summary>Beats between a note's appearing and its hit point.</summary>
        public float NoteLeadBeat;
        /// <summary>Milliseconds into the song of the first beat.</summary>
        public float FirstBeatTime;
        /// <summary>Milliseconds into the song of the last beat; the dance ends there.</summary>
        public float LastBeatTime;

        public List<BubbleNote> EasyBubbleNotes = new List<BubbleNote>();
        public List<BubbleNote> NormalBubbleNotes = new List<BubbleNote>();
        public List<BubbleNote> HardBubbleNotes = new List<BubbleNote>();

        /// <summary>Each indexed by difficulty star less one.</summary>
        public int[] TotalScoreBubble = new int[3];
        public int[] TotalScoreAudition = new int[3];
        public int[] TotalScoreDynamic = new int[3];
        public int[] TotalScoreTrack = new int[3];
    }
}
