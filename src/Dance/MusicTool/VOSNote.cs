using System;
using System.Collections.Generic;

namespace Dance.MusicTool
{
    /// <summary>
    /// VOS谱面的一个音符, as the chart editor saves it: the beat and the quarter-beat step it is
    /// hit on, its lane and where it starts, its key kind, and for long, double and type notes
    /// how they join their partners. The controller fills in the rest when a dance starts.
    /// </summary>
    [Serializable]
    public class VOSNote
    {
        public int Beat;
        public int Note;
        public eVOSChannel Channel;
        public eVOSStartPos StartPos;
        public eVOSNoteType Type;
        public eNoteType NoteType;
        public eNoteChannel SendType;
        public eVOSSliderDir SliderDir;
        public int Duration;
        public eVOSLongType longNoteType;
        /// <summary>The key, Beat, Note and Channel joined, of the long note's start.</summary>
        public string startNote;
        public eVOSDoubleType doubleNoteType;
        public eVOSChannel doubleOtherChannel;
        public eVOSTypeNote typeNoteType;

        [NonSerialized]
        public float DisplayTime;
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

        /// <summary>Seconds from the hit point to the start of the first window (negative) and to the end of the last.</summary>
        public float FirstJudgeTime
        {
            get { return RangeList.Count > 0 ? RangeList[0].Start : 0f; }
        }

        public float LastJudgeTime
        {
            get { return RangeList.Count > 0 ? RangeList[RangeList.Count - 1].End : 0f; }
        }
    }
}
