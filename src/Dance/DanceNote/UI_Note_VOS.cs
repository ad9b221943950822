using System;
using Common;
using Dance.MusicTool;
using UnityEngine;

namespace Dance.DanceNote
{
    /// <summary>
    /// VOS单键: a tap note falling down its lane onto the lane's button over the lead time. A tap
    /// inside its windows judges it and hands it to the controller; one left untapped past its
    /// last window ends as a miss. The End half of a double note is a bare object with no
    /// GameObject: only a second hit target for its Head.
    /// </summary>
    public class UI_Note_VOS : MonoBehaviour
    {
        /// <summary>The note's face, which wears the combo level's skin.</summary>
        public UITexture tex_note;

        [NonSerialized]
        public VOSNote vosNote;
        [NonSerialized]
        public bool isDone;
        [NonSerialized]
        public eNoteJudgeLevel ClickRank;
        /// <summary>Set on a double's Head once both halves are hit.</summary>
        [NonSerialized]
        public bool IsDoubleDone;

        private float m_HitTime;
        private float m_LeadTime;
        private Action<UI_Note_VOS> m_OnClick;
        private GameObject m_DoubleObj;

        /// <summary>Seconds into the song, the clock every note is timed by.</summary>
        public static float SongTime
        {
            get { return AudioManager.GetAudioTime(eAudioChannel.BGM); }
        }

        /// <summary>The lower rank of a double's two hits, which the Head is scored with.</summary>
        public eNoteJudgeLevel SetDoubleLowRank
        {
            set { ClickRank = value; }
        }

        /// <summary>
        /// Past its last window and not handed over by a hit: never hit, or a double half whose
        /// partner never came.
        /// </summary>
        public bool IsEnd
        {
            get
            {
                if (vosNote == null || SongTime - m_HitTime < vosNote.LastJudgeTime)
                {
                    return false;
                }
                return !isDone || (vosNote.doubleNoteType != eVOSDoubleType.None && !IsDoubleDone);
            }
        }

        public void Init(VOSNote note, float leadTime, float bpm, Action<UI_Note_VOS> onClick, int skinNum)
        {
            vosNote = note;
            m_LeadTime = leadTime;
            m_HitTime = note.DisplayTime + leadTime;
            m_OnClick = onClick;
            isDone = false;
            IsDoubleDone = false;
            ClickRank = eNoteJudgeLevel.Miss;
            UpdateTime();
        }

        public void SetDepth(int depth)
        {
            tex_note.depth = depth;
        }

        public void SetNoteSkin(Texture2D tex)
        {
            tex_note.mainTexture = tex;
        }

        /// <summary>Falls with the song: on its button at its hit time.</summary>
        public void UpdateTime()
        {
            if (gameObject == null || vosNote == null)
            {
                return;
            }
            transform.localPosition = VOSDef.GetNotePos(transform.localPosition.x, m_HitTime, m_LeadTime, SongTime);
        }

        /// <summary>The line to the double's other half, carried along under the Head.</summary>
        public void InitDoubleObj(GameObject lineObj)
        {
            m_DoubleObj = lineObj;
            m_DoubleObj.transform.parent = transform;
            m_DoubleObj.transform.localScale = Vector3.one;
        }

        /// <summary>Stretches the line from this lane to the other half's, one unit of scale a lane.</summary>
        public void ShowDoubleLink()
        {
            int lanes = (int)vosNote.doubleOtherChannel - (int)vosNote.Channel;
            m_DoubleObj.transform.localPosition = new Vector3(lanes * VOSDef.BtnDistance / 2, 0, 0);
            m_DoubleObj.SetActive(true);
            VOS_DoubleLineEffect line = m_DoubleObj.GetComponent<VOS_DoubleLineEffect>();
            line.Init();
            line.ChangeScale(Mathf.Abs(lanes));
        }

        /// <summary>
        /// A tap at song time time: too early does nothing, inside a window judges the note and
        /// hands it to the controller.
        /// </summary>
        public void CheakClick(float time)
        {
            if (isDone || vosNote == null)
            {
                return;
            }
            float offset = time - m_HitTime;
            if (offset < vosNote.FirstJudgeTime || offset >= vosNote.LastJudgeTime)
            {
                return;
            }
            ClickRank = vosNote.Judge(offset);
            isDone = true;
            if (m_OnClick != null)
            {
                m_OnClick(this);
            }
        }

        /// <summary>Taps the note at its hit point.</summary>
        public void AutoPlay()
        {
            if (!isDone && vosNote != null && SongTime >= m_HitTime)
            {
                CheakClick(m_HitTime);
            }
        }

        /// <summary>Clears the note for the pool's next use; the double's line goes with it.</summary>
        public void ResetDate()
        {
            vosNote = null;
            m_OnClick = null;
            isDone = false;
            IsDoubleDone = false;
            ClickRank = eNoteJudgeLevel.Miss;
            if (m_DoubleObj != null)
            {
                Destroy(m_DoubleObj);
                m_DoubleObj = null;
            }
        }
    }
}
