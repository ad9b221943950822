using Dance;
using Dance.MusicTool;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the dance rests on.</summary>
    public class ModulesRulesTests
    {
        static BubbleNote NoteWithSystemRanges()
        {
            // The bounds as the note controller lays them out: Bad, Cool, Great, Perfect, Great, Cool, Bad.
            float[] r = { -0.25f, -0.18f, -0.1f, -0.05f, 0.05f, 0.1f, 0.18f, 0.25f };
            eNoteJudgeLevel[] levels = { eNoteJudgeLevel.Bad, eNoteJudgeLevel.Cool, eNoteJudgeLevel.Great, eNoteJudgeLevel.Perfect, eNoteJudgeLevel.Great, eNoteJudgeLevel.Cool, eNoteJudgeLevel.Bad };
            BubbleNote note = new BubbleNote();
            for (int i = 0; i < levels.Length; i++)
                note.RangeList.Add(new NoteJudgeRange(r[i], r[i + 1], levels[i]));
            return note;
        }

        [Fact]
        public void AHitIsJudgedByTheWindowItsOffsetFallsInEachWindowOwningItsStartOnly()
        {
            BubbleNote note = NoteWithSystemRanges();

            Assert.Equal(eNoteJudgeLevel.Perfect, note.Judge(0f));
            Assert.Equal(eNoteJudgeLevel.Perfect, note.Judge(-0.05f));
            Assert.Equal(eNoteJudgeLevel.Great, note.Judge(0.05f));
            Assert.Equal(eNoteJudgeLevel.Cool, note.Judge(-0.15f));
            Assert.Equal(eNoteJudgeLevel.Bad, note.Judge(0.2f));
            // Before the first window and from the end of the last, a hit is a miss.
            Assert.Equal(eNoteJudgeLevel.Miss, note.Judge(-0.3f));
            Assert.Equal(eNoteJudgeLevel.Miss, note.Judge(0.25f));
            Assert.Equal(eNoteJudgeLevel.Miss, new BubbleNote().Judge(0f));
        }
    }
}
