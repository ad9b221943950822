using System;
using Common;
using Dance.MusicTool;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 单点泡泡: a bubble whose ring closes in over the lead time and meets it at the hit point. A
    /// tap judges it by how far from the hit point it comes; a bubble not tapped by the end of its
    /// last window is a miss.
    /// </summary>
    public class UI_SingleNote : UI_BubbleNoteBase
    {
        /// <summary>The closing ring.</summary>
        public TweenScale tweenScale_circle;
        public UISprite sp_btn;

        [System.NonSerialized]
        public GameObject critRound;
        /// <summary>Set once the bubble is judged by a tap, not by timing out.</summary>
        [HideInInspector]
        public bool isJudge;
        [HideInInspector]
        public eNoteJudgeLevel ClickRank;

        protected float m_HitTime;
        protected float m_LeadTime;
        protected bool m_IsEnd;
        private Action<UI_SingleNote> m_OnClick;

        public override bool IsEnd
        {
            get { return m_IsEnd; }
        }

        /// <summary>Seconds into the song, the clock every bubble is timed by.</summary>
        public static float SongTime
        {
            get { return AudioManager.GetAudioTime(eAudioChannel.BGM); }
        }

        /// <summary>Seconds past a hit point after which a bubble can no longer be hit.</summary>
        public static float LastJudgeTime(BubbleNote note)
        {
            float end = 0f;
            for (int i = 0; i < note.RangeList.Count; i++)
            {
                end = Mathf.Max(end, note.RangeList[i].End);
            }
            return end;
        }

        /// <summary>The closing ring's scale: three times the bubble when it shows, one at the hit point.</summary>
        public static Vector3 RingScale(float hitTime, float leadTime)
        {
            float left = leadTime <= 0f ? 0f : Mathf.Clamp01((hitTime - SongTime) / leadTime);
            return Vector3.one * (1f + 2f * left);
        }

        public void StartJudge(BubbleNote note, float leadTime, float bpm, Action<UI_SingleNote> onClick, int comboLvl, bool isInLove)
        {
            bubbleNote = note;
            m_LeadTime = leadTime;
            m_HitTime = note.DisplayTime + leadTime;
            m_OnClick = onClick;
            m_IsEnd = false;
            isJudge = false;
            ClickRank = eNoteJudgeLevel.Miss;
            RefreshComboModfiy(comboLvl);
            RefreshLoveModfiy(isInLove);
            Update();
        }

        protected virtual void Update()
        {
            if (m_IsEnd || bubbleNote == null)
            {
                return;
            }
            tweenScale_circle.cachedTransform.localScale = RingScale(m_HitTime, m_LeadTime);
            if (SongTime - m_HitTime >= LastJudgeTime(bubbleNote))
            {
                ClickRank = eNoteJudgeLevel.Miss;
                m_IsEnd = true;
            }
        }

        public void OnClick()
        {
            Hit();
        }

        private void Hit()
        {
            if (m_IsEnd || bubbleNote == null)
            {
                return;
            }
            ClickRank = bubbleNote.Judge(SongTime - m_HitTime);
            isJudge = true;
            m_IsEnd = true;
            if (m_OnClick != null)
            {
                m_OnClick(this);
            }
        }

        /// <summary>Taps the bubble at its hit point.</summary>
        public override void AutoPlay()
        {
            if (!m_IsEnd && SongTime >= m_HitTime)
            {
                Hit();
            }
        }

        public override void RefreshComboModfiy(int lvl)
        {
            sp_btn.spriteName = spNameBtnArray[Mathf.Clamp(lvl, 0, spNameBtnArray.Length - 1)];
        }
    }
}
