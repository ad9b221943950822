using System;
using Dance.MusicTool;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 长按泡泡: pressed like a single bubble and held for the note's length, in quarter beats.
    /// The press and the release are judged each: holding to the end finishes it with the press's
    /// level, letting go is judged by how far from the end it comes. A bubble not pressed by the
    /// end of its last window is a miss twice.
    /// </summary>
    public class UI_LongNote : UI_BubbleNoteBase
    {
        public TweenScale tweenScale_circle;
        public UISprite sp_btn;

        [System.NonSerialized]
        public GameObject critRound;
        [System.NonSerialized]
        public GameObject HoldObject;
        [System.NonSerialized]
        public AudioSource LongEffAudio;
        [HideInInspector]
        public bool isJudge;
        [HideInInspector]
        public eNoteJudgeLevel PressRank;
        [HideInInspector]
        public eNoteJudgeLevel FinishRank;

        private float m_HitTime;
        private float m_EndTime;
        private float m_LeadTime;
        private bool m_IsEnd;
        private bool m_Pressed;
        private Action<UI_LongNote> m_OnPressDown;
        private Action<UI_LongNote> m_OnPressUp;

        public override bool IsEnd
        {
            get { return m_IsEnd; }
        }

        public void StartJudge(BubbleNote note, float leadTime, float bpm, Action<UI_LongNote> onPressDown, Action<UI_LongNote> onPressUp, int comboLvl, bool isInLove)
        {
            bubbleNote = note;
            m_LeadTime = leadTime;
            m_HitTime = note.DisplayTime + leadTime;
            m_EndTime = m_HitTime + note.Duration * 15f / bpm;
            m_OnPressDown = onPressDown;
            m_OnPressUp = onPressUp;
            m_IsEnd = false;
            m_Pressed = false;
            isJudge = false;
            PressRank = eNoteJudgeLevel.Miss;
            FinishRank = eNoteJudgeLevel.Miss;
            RefreshComboModfiy(comboLvl);
            RefreshLoveModfiy(isInLove);
        }

        void Update()
        {
            if (m_IsEnd || bubbleNote == null)
            {
                return;
            }
            float time = UI_SingleNote.SongTime;
            if (!m_Pressed)
            {
                tweenScale_circle.cachedTransform.localScale = UI_SingleNote.RingScale(m_HitTime, m_LeadTime);
                if (time - m_HitTime >= UI_SingleNote.LastJudgeTime(bubbleNote))
                {
                    m_IsEnd = true;
                }
            }
            else if (time >= m_EndTime)
            {
                Release(PressRank);
            }
        }

        public void OnPress(bool pressed)
        {
            if (m_IsEnd || bubbleNote == null)
            {
                return;
            }
            if (pressed && !m_Pressed)
            {
                PressRank = bubbleNote.Judge(UI_SingleNote.SongTime - m_HitTime);
                if (PressRank == eNoteJudgeLevel.Miss)
                {
                    m_IsEnd = true;
                    return;
                }
                m_Pressed = true;
                if (m_OnPressDown != null)
                {
                    m_OnPressDown(this);
                }
            }
            else if (!pressed && m_Pressed)
            {
                Release(bubbleNote.Judge(UI_SingleNote.SongTime - m_EndTime));
            }
        }

        private void Release(eNoteJudgeLevel rank)
        {
            FinishRank = rank;
            isJudge = true;
            m_IsEnd = true;
            if (m_OnPressUp != null)
            {
                m_OnPressUp(this);
            }
        }

        /// <summary>Presses the bubble at its hit point and holds it to the end.</summary>
        public override void AutoPlay()
        {
            if (!m_Pressed && !m_IsEnd && UI_SingleNote.SongTime >= m_HitTime)
            {
                OnPress(true);
            }
        }

        /// <summary>Stops the hold sound.</summary>
        public void CleanAudioSource()
        {
            if (LongEffAudio != null)
            {
                LongEffAudio.Stop();
                UnityEngine.Object.Destroy(LongEffAudio);
                LongEffAudio = null;
            }
        }

        public override void RefreshComboModfiy(int lvl)
        {
            sp_btn.spriteName = spNameLongBtnArray[Mathf.Clamp(lvl, 0, spNameLongBtnArray.Length - 1)];
        }
    }
}
