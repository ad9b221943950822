using System;
using Dance.MusicTool;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 滑动泡泡: pressed like a single bubble, then dragged away; the drag finishes it with the
    /// level the press earned. A bubble not finished by the end of its last window is a miss.
    /// </summary>
    public class UI_SlideNote : UI_BubbleNoteBase
    {
        /// <summary>How far, in screen units, a drag must go to finish the bubble.</summary>
        public const float DragDistance = 50f;

        public TweenScale tweenScale_circle;

        [System.NonSerialized]
        public GameObject critRound;
        [HideInInspector]
        public bool isJudge;
        [HideInInspector]
        public eNoteJudgeLevel FinishRank;

        private float m_HitTime;
        private float m_LeadTime;
        private bool m_IsEnd;
        private bool m_Pressed;
        private eNoteJudgeLevel m_PressRank;
        private float m_Dragged;
        private Action<UI_SlideNote> m_OnDragOver;

        public override bool IsEnd
        {
            get { return m_IsEnd; }
        }

        public void StartJudge(BubbleNote note, float leadTime, float bpm, Action<UI_SlideNote> onDragOver, int comboLvl, bool isInLove)
        {
            bubbleNote = note;
            m_LeadTime = leadTime;
            m_HitTime = note.DisplayTime + leadTime;
            m_OnDragOver = onDragOver;
            m_IsEnd = false;
            m_Pressed = false;
            m_Dragged = 0f;
            isJudge = false;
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
            tweenScale_circle.cachedTransform.localScale = UI_SingleNote.RingScale(m_HitTime, m_LeadTime);
            if (!m_Pressed && UI_SingleNote.SongTime - m_HitTime >= UI_SingleNote.LastJudgeTime(bubbleNote))
            {
                FinishRank = eNoteJudgeLevel.Miss;
                m_IsEnd = true;
            }
        }

        public void OnPress(bool pressed)
        {
            if (pressed && !m_IsEnd && !m_Pressed)
            {
                m_Pressed = true;
                m_PressRank = bubbleNote.Judge(UI_SingleNote.SongTime - m_HitTime);
            }
        }

        public void OnDrag(Vector2 delta)
        {
            if (!m_Pressed || m_IsEnd)
            {
                return;
            }
            m_Dragged += delta.magnitude;
            if (m_Dragged >= DragDistance)
            {
                FinishRank = m_PressRank;
                m_IsEnd = true;
                if (m_OnDragOver != null)
                {
                    m_OnDragOver(this);
                }
            }
        }

        /// <summary>Presses and drags the bubble at its hit point.</summary>
        public override void AutoPlay()
        {
            if (!m_IsEnd && UI_SingleNote.SongTime >= m_HitTime)
            {
                OnPress(true);
                OnDrag(new Vector2(0f, DragDistance));
            }
        }

        /// <summary>The burst of a finished bubble, where it was.</summary>
        public void PlayerBoomEffect()
        {
            Common.Messenger.Messenger<Dance.BubbleNoteUIPool.eBoomEffectType, float, float>.Broadcast(
                "BubbleModeShowNoteBoom", BoomType, bubbleNote.Position.x, bubbleNote.Position.y);
        }
    }
}
