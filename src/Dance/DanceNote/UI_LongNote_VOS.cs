using System;
using Common;
using Dance.MusicTool;
using UnityEngine;

namespace Dance.DanceNote
{
    /// <summary>
    /// VOS长键/滑键: one piece of a hold (its Start, a Drag or a Node along it, its End) or a
    /// slide, falling down its lane as the taps do. A hold's Start is judged by the press, its End
    /// by the release; the pieces between, and the End while still held, are passed by holding or
    /// dragging through their hit point. A slide is pressed, then swiped its way. The Start and the
    /// Drag pieces draw the hold's body up to the piece they lead to.
    /// </summary>
    public class UI_LongNote_VOS : MonoBehaviour
    {
        /// <summary>The piece's face, which a Start or a slide dresses in the combo level's skin.</summary>
        public UITexture tex_note;
        /// <summary>The hold's body, from this piece to the next.</summary>
        public UISprite sp_body;

        [NonSerialized]
        public VOSNote vosNote;
        [NonSerialized]
        public bool isDone;
        /// <summary>A slide that was pressed and waits for its swipe.</summary>
        [NonSerialized]
        public bool isPress;
        /// <summary>Set by the controller on every piece of a hold that was let go or missed.</summary>
        [NonSerialized]
        public bool IsMiss;
        [NonSerialized]
        public eNoteJudgeLevel ClickRank;
        /// <summary>The hold's looping sound, while it is held.</summary>
        [NonSerialized]
        public AudioSource audio;

        private float m_HitTime;
        private float m_LeadTime;
        private float m_PressTime;
        private bool m_IsLeft;
        private bool m_IsPlayAudio;
        private float m_NextHitTime;
        private Action<UI_LongNote_VOS> m_OnPress;
        private Action<UI_LongNote_VOS> m_OnDrag;

        private static float SongTime
        {
            get { return AudioManager.GetAudioTime(eAudioChannel.BGM); }
        }

        /// <summary>A hold's Drag piece, led to the next Node or End.</summary>
        public void Init(VOSNote note, int skinNum, float leadTime, float bpm, Action<UI_LongNote_VOS> onDrag, VOSNote next)
        {
            Begin(note, leadTime, onDrag, null, next);
        }

        /// <summary>A hold's End, judged by the release.</summary>
        public void Init(VOSNote note, float leadTime, float bpm, Action<UI_LongNote_VOS> onPressUp)
        {
            Begin(note, leadTime, onPressUp, null, null);
        }

        /// <summary>A hold's Node, linked to the piece on another lane at its beat.</summary>
        public void Init(VOSNote note, float leadTime, float bpm, Action<UI_LongNote_VOS> onPress, bool isNode, VOSNote link)
        {
            Begin(note, leadTime, onPress, null, link);
        }

        /// <summary>A hold's Start, judged by the press and led to the hold's next piece.</summary>
        public void Init(VOSNote note, float leadTime, float bpm, Action<UI_LongNote_VOS> onPressDown, VOSNote next, int skinNum)
        {
            Begin(note, leadTime, onPressDown, null, next);
        }

        /// <summary>A slide, swiped left or right.</summary>
        public void Init(VOSNote note, float leadTime, float bpm, bool isLeft, Action<UI_LongNote_VOS> onPressDown, Action<UI_LongNote_VOS> onDrag, int skinNum)
        {
            Begin(note, leadTime, onPressDown, onDrag, null);
            m_IsLeft = isLeft;
        }

        private void Begin(VOSNote note, float leadTime, Action<UI_LongNote_VOS> onPress, Action<UI_LongNote_VOS> onDrag, VOSNote next)
        {
            vosNote = note;
            m_LeadTime = leadTime;
            m_HitTime = note.DisplayTime + leadTime;
            m_OnPress = onPress;
            m_OnDrag = onDrag;
            m_NextHitTime = next == null ? m_HitTime : next.DisplayTime + leadTime;
            isDone = false;
            isPress = false;
            IsMiss = false;
            ClickRank = eNoteJudgeLevel.Miss;
            bool hasBody = next != null && note.longNoteType != eVOSLongType.Node;
            sp_body.cachedGameObject.SetActive(hasBody);
            if (hasBody)
            {
                sp_body.height = Mathf.RoundToInt(VOSDef.NoteHight * (m_NextHitTime - m_HitTime) / leadTime);
            }
            UpdateTime();
        }

        public void ChooseSkin(Texture2D tex)
        {
            tex_note.mainTexture = tex;
        }

        public void SetDepth(int depth)
        {
            tex_note.depth = depth;
            sp_body.depth = depth - 1;
        }

        public void UpdateTime()
        {
            if (vosNote == null)
            {
                return;
            }
            transform.localPosition = VOSDef.GetNotePos(transform.localPosition.x, m_HitTime, m_LeadTime, SongTime);
        }

        /// <summary>Past its last window.</summary>
        public bool IsShowOver
        {
            get { return vosNote != null && SongTime - m_HitTime >= vosNote.LastJudgeTime; }
        }

        /// <summary>Past its last window, and the piece it leads to has reached the button too.</summary>
        public bool IsEnd
        {
            get { return IsShowOver && SongTime >= m_NextHitTime; }
        }

        /// <summary>Halfway, in song time, from this piece to the next.</summary>
        public bool IsOverHarf
        {
            get { return vosNote != null && SongTime >= (m_HitTime + m_NextHitTime) / 2; }
        }

        /// <summary>Whether the hold's loop sounds; turning it off stops the sound.</summary>
        public bool IsPlayAudio
        {
            get { return m_IsPlayAudio; }
            set
            {
                m_IsPlayAudio = value;
                if (!value && audio != null)
                {
                    audio.Stop();
                }
            }
        }

        public void ClearAudio()
        {
            m_IsPlayAudio = false;
            if (audio != null)
            {
                audio.loop = false;
                audio.Stop();
                Destroy(audio);
                audio = null;
            }
        }

        private bool InWindow(float time)
        {
            float offset = time - m_HitTime;
            return offset >= vosNote.FirstJudgeTime && offset < vosNote.LastJudgeTime;
        }

        /// <summary>
        /// The press on a Start (isDown) or the release on an End at song time time, judged by its
        /// window; outside the windows nothing happens.
        /// </summary>
        public void CheakLongPress(bool isDown, float time)
        {
            if (isDone || vosNote == null || !InWindow(time))
            {
                return;
            }
            ClickRank = vosNote.Judge(time - m_HitTime);
            isDone = true;
            if (m_OnPress != null)
            {
                m_OnPress(this);
            }
        }

        /// <summary>Held through the hit point: a Node, or the End before it is let go, is passed perfectly.</summary>
        public void CheckPressKeep(float time)
        {
            if (isDone || vosNote == null || time < m_HitTime || !InWindow(time))
            {
                return;
            }
            ClickRank = eNoteJudgeLevel.Perfect;
            isDone = true;
            if (m_OnPress != null)
            {
                m_OnPress(this);
            }
        }

        /// <summary>Dragged through the hit point: a Drag or a Node is passed as a held one is.</summary>
        public void CheakLongDrag(float time)
        {
            CheckPressKeep(time);
        }

        /// <summary>The test players' press on any piece of a hold; nodeTab takes the hold's key once a piece is passed.</summary>
        public void TestCheckPressKeep(float time, ref string nodeTab)
        {
            if (vosNote.longNoteType == eVOSLongType.Start)
            {
                CheakLongPress(true, time);
            }
            else
            {
                CheckPressKeep(time);
            }
            if (isDone)
            {
                nodeTab = vosNote.startNote;
            }
        }

        /// <summary>A slide pressed inside its windows waits for its swipe.</summary>
        public void CheckPressStart(float time)
        {
            if (isDone || isPress || vosNote == null || !InWindow(time))
            {
                return;
            }
            isPress = true;
            m_PressTime = time;
            if (m_OnPress != null)
            {
                m_OnPress(this);
            }
        }

        /// <summary>A pressed slide swiped its way is judged by when it was pressed.</summary>
        public void CheakSliderDrag(float time, Vector2 dir)
        {
            if (isDone || !isPress || (m_IsLeft ? dir.x >= 0 : dir.x <= 0))
            {
                return;
            }
            ClickRank = vosNote.Judge(m_PressTime - m_HitTime);
            isDone = true;
            if (m_OnDrag != null)
            {
                m_OnDrag(this);
            }
        }

        /// <summary>Plays the piece at its hit point.</summary>
        public void AutoPlay()
        {
            if (isDone || vosNote == null || SongTime < m_HitTime)
            {
                return;
            }
            if (vosNote.Type == eVOSNoteType.滑键)
            {
                CheckPressStart(m_HitTime);
                CheakSliderDrag(m_HitTime, new Vector2(m_IsLeft ? -1f : 1f, 0f));
            }
            else if (vosNote.longNoteType == eVOSLongType.Start)
            {
                CheakLongPress(true, m_HitTime);
            }
            else
            {
                CheckPressKeep(m_HitTime);
            }
        }

        /// <summary>Clears the piece for the pool's next use.</summary>
        public void ResetDate()
        {
            ClearAudio();
            vosNote = null;
            m_OnPress = null;
            m_OnDrag = null;
            isDone = false;
            isPress = false;
            IsMiss = false;
            ClickRank = eNoteJudgeLevel.Miss;
        }
    }
}
