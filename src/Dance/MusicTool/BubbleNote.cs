using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dance.MusicTool
{
    /// <summary>
    /// 泡泡谱面的一个音符, as the chart editor saves it: the beat and the quarter-beat step it is
    /// hit on, its kind, where the bubble shows and, for holds and Showtime, how many quarter
    /// beats it lasts. The controller fills in the rest when a dance starts.
    /// </summary>
    [Serializable]
    public class BubbleNote
    {
        public int Beat;
        public int NoteIndex;
        public eNoteChannel Channel;
        public eNoteType Type;
        public Vector2 Position;
        public int Duration;

        /// <summary>Song time in seconds when the bubble appears.</summary>
        [NonSerialized]
        public float DisplayTime;
        /// <summary>The note's place in the chart of the chosen difficulty.</summary>
        [NonSerialized]
        public int NodeNumb;
        [NonSerialized]
        public List<NoteJudgeRange> RangeList = new List<NoteJudgeRange>();

        /// <summary>
        /// The level for a hit offset seconds from the hit point; outside every window it is a
        /// miss.
        /// </summary>
        public eNoteJudgeLevel Judge(float offset)
        {
            for (int i = 0; i < RangeList.Count; i++)
            {
                if (RangeList[i].IsInRange(offset))
                {
                    return RangeList[i].RangeRank;
                }
            }
            return eNoteJudgeLevel.Miss;
        }
    }
}
