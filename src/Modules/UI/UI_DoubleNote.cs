using System;
using Dance.MusicTool;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 双点泡泡: two bubbles, at the note's place and mirrored across the middle, to be tapped
    /// together; the pair earns the lower level of its two taps. A pair not fully tapped by the
    /// end of its last window is a miss.
    /// </summary>
    public class UI_DoubleNote : UI_BubbleNoteBase
    {
        public Transform trs_note1;
        public Transform trs_note2;
        public TweenScale tweenscale_note1_circle;
        public TweenScale tweenscale_note2_circle;
        public UISprite sp_btn1;
        public UISprite sp_btn2;

        [System.NonSerialized]
        public GameObject critRound_1;
        [System.NonSerialized]
        public GameObject critRound_2;
        [HideInInspector]
        public bool isJudge;
        [HideInInspector]
        public eNoteJudgeLevel ClickRank;

        private float m_HitTime;
        private float m_LeadTime;
        private bool m_IsEnd;
        private eNoteJudgeLevel? m_Rank1;
        private eNoteJudgeLevel? m_Rank2;
        private Action<UI_DoubleNote> m_OnClick;

        public override bool IsEnd
        {
            get { return m_IsEnd; }
        }

        public void StartJudge(BubbleNote note, float leadTime, float bpm, Action<UI_DoubleNote> onClick, int comboLvl, bool isInLove)
        {
            bubbleNote = note;
            m_LeadTime = leadTime;
            m_HitTime = note.DisplayTime + leadTime;
            m_OnClick = onClick;
            m_IsEnd = false;
            m_Rank1 = null;
            m_Rank2 = null;
            isJudge = false;
            ClickRank = eNoteJudgeLevel.Miss;
            CachedTransform.localPosition = Vector3.zero;
            trs_note1.localPosition = new Vector3(note.Position.x, note.Position.y, 0);
            trs_note2.localPosition = new Vector3(-note.Position.x, note.Position.y, 0);
            RefreshComboModfiy(comboLvl);
            RefreshLoveModfiy(isInLove);
        }

        void Update()
        {
            if (m_IsEnd || bubbleNote == null)
            {
                return;
            }
            Vector3 ring = UI_SingleNote.RingScale(m_HitTime, m_LeadTime);
            tweenscale_note1_circle.cachedTransform.localScale = ring;
            tweenscale_note2_circle.cachedTransform.localScale = ring;
            if (UI_SingleNote.SongTime - m_HitTime >= UI_SingleNote.LastJudgeTime(bubbleNote))
            {
                ClickRank = eNoteJudgeLevel.Miss;
                m_IsEnd = true;
            }
        }

        /// <summary>A tap on one bubble of the pair, the first or the second.</summary>
        public void OnClickNote(bool first)
        {
            if (m_IsEnd || bubbleNote == null)
            {
                return;
            }
            eNoteJudgeLevel rank = bubbleNote.Judge(UI_SingleNote.SongTime - m_HitTime);
            if (first)
            {
                m_Rank1 = m_Rank1 ?? rank;
            }
            else
            {
                m_Rank2 = m_Rank2 ?? rank;
            }
            if (m_Rank1.HasValue && m_Rank2.HasValue)
            {
                ClickRank = m_Rank1.Value < m_Rank2.Value ? m_Rank1.Value : m_Rank2.Value;
                isJudge = true;
                m_IsEnd = true;
                if (m_OnClick != null)
                {
                    m_OnClick(this);
                }
            }
        }

        void Start()
        {
            UIEventListener.Get(trs_note1.gameObject).onClick = go => OnClickNote(true);
            UIEventListener.Get(trs_note2.gameObject).onClick = go => OnClickNote(false);
        }

        public override void AutoPlay()
        {
            if (!m_IsEnd && UI_SingleNote.SongTime >= m_HitTime)
            {
                OnClickNote(true);
                OnClickNote(false);
            }
        }

        public override void RefreshComboModfiy(int lvl)
        {
            int level = Mathf.Clamp(lvl, 0, spNameBtnArray.Length - 1);
            sp_btn1.spriteName = spNameBtnArray[level];
            sp_btn2.spriteName = spNameBtnArray[level];
        }
    }
}
