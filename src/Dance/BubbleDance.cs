using Common;
using Dance.MusicTool;
using Modules.UI;

namespace Dance
{
    /// <summary>
    /// 泡泡模式: the bubble window over the stage, its notes spawned, judged and scored by the
    /// BubbleNoteController against the song's bubble chart of the chosen difficulty. A boss
    /// challenge (BossId set) dances against a StarBossController.
    /// </summary>
    public class BubbleDance : BaseDance
    {
        protected BubbleNoteController m_NoteCtrl;
        protected BubbleNoteUIPool m_NotePool;
        protected StarBossController m_StarBoss;
        protected UIWndBase m_Wnd;

        public BubbleNoteController NoteController
        {
            get { return m_NoteCtrl; }
        }

        /// <summary>The chart of a difficulty, as the controller picks it: 1 easy, 2 normal, else hard.</summary>
        public static System.Collections.Generic.List<BubbleNote> Notes(MusicData data, int difficulty)
        {
            return difficulty == (int)ClientData.SongLevel.Easy ? data.EasyBubbleNotes : difficulty == (int)ClientData.SongLevel.Normal ? data.NormalBubbleNotes : data.HardBubbleNotes;
        }

        public override void Start(eDanceGameMode mode, DanceParameter param)
        {
            base.Start(mode, param);
            m_Wnd = UIManager.ShowUISync(UIFlag.ui_dance_bubble);
        }

        protected override void BeginDance()
        {
            if (m_Param.BossId != 0)
            {
                m_StarBoss = new StarBossController(m_Param.BossId, Notes(m_MusicData, m_Param.difficulty).Count);
            }
            m_NotePool = new BubbleNoteUIPool();
            m_NoteCtrl = new BubbleNoteController();
            m_NoteCtrl.Init(m_Wnd.CachedGameObject, AudioManager.GetAudioSource(eAudioChannel.BGM), m_MusicData, m_Param.difficulty, m_NotePool, m_StarBoss);
        }

        /// <summary>The bubbles' window closes with the song, before the settlement.</summary>
        protected override void EndDance()
        {
            UIManager.HideUIWnd(UIFlag.ui_dance_bubble);
            base.EndDance();
        }

        protected override bool IsNotesEnd()
        {
            return m_NoteCtrl != null && m_NoteCtrl.IsEnd;
        }

        public override void Update()
        {
            if (m_NoteCtrl != null && !IsEnd)
            {
                m_NoteCtrl.Update();
            }
            base.Update();
        }

        public override void Finish()
        {
            if (m_NoteCtrl != null)
            {
                m_NoteCtrl.Stop();
                m_NoteCtrl = null;
            }
            if (m_NotePool != null)
            {
                m_NotePool.Clear();
                m_NotePool = null;
            }
            UIManager.HideUIWnd(UIFlag.ui_dance_bubble);
            base.Finish();
        }
    }
}
