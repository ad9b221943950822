using UnityEngine;

namespace Dance.MusicTool
{
    /// <summary>
    /// VOS模式的布局: the four lanes' buttons in a row, BtnDistance apart at height BtnPosY; a note
    /// spawns NoteHight above its button and NoteMoveZDistance deep, and falls onto it over the
    /// lead time.
    /// </summary>
    public static class VOSDef
    {
        public const float BtnDistance = 200f;
        public const float BtnPosY = -260f;
        public const float NoteHight = 620f;
        public const float NoteMoveZDistance = 0f;

        /// <summary>
        /// Beats added to the song's lead beats: the larger, the longer a note takes to fall.
        /// </summary>
        public static float GetNoteSpeedValue
        {
            get { return 1f; }
        }

        /// <summary>
        /// A note's place on its lane at song time time: at its spawn point leadTime before its
        /// hit time, on the button at the hit time, and on below it after.
        /// </summary>
        public static Vector3 GetNotePos(float x, float hitTime, float leadTime, float time)
        {
            float left = leadTime <= 0f ? 0f : (hitTime - time) / leadTime;
            return new Vector3(x, BtnPosY + NoteHight * left, NoteMoveZDistance * left);
        }
    }
}
