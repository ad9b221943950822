using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 音乐播放器: the background music list; the song cell it shows as playing.
    /// </summary>
    public class UI_MusicPLayerWnd : UIWndBase
    {
        public UI_Cell_SongItem currSelectSongItem;
        [SerializeField] private GameObject m_BtnClose;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_music_player;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
        }
    }
}
