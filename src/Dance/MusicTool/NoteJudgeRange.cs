namespace Dance.MusicTool
{
    /// <summary>
    /// 判定区间: a window of seconds around a note's hit point (negative is early, positive late)
    /// and the level that a hit inside it earns. The note controllers give each note seven of
    /// them, Bad-Cool-Great-Perfect-Great-Cool-Bad, from the eight bounds of the system config.
    /// </summary>
    public class NoteJudgeRange
    {
        public float Start;
        public float End;
        public eNoteJudgeLevel RangeRank;

        public NoteJudgeRange(float start, float end, eNoteJudgeLevel level)
        {
            Start = start;
            End = end;
            RangeRank = level;
        }

        /// <summary>
        /// The start is inside the window, the end is not, so neighbouring windows never overlap.
        /// </summary>
        public bool IsInRange(float offset)
        {
            return offset >= Start && offset < End;
        }
    }
}
