using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A choice of the dance ball ranking's song list: song 0 is the overall score; clicking it
    /// shows that song's ranking.
    /// </summary>
    public class UI_Cell_DanceBall_RankMusic : MonoBehaviour
    {
        [SerializeField] UILabel m_labelName;
        [SerializeField] GameObject m_objSelected;

        private uint m_musicId;
        private UI_DanceBall_RankWnd m_wnd;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        public void InitInfo(uint musicId, UI_DanceBall_RankWnd wnd)
        {
            m_musicId = musicId;
            m_wnd = wnd;
            Item_t_music config = musicId == 0 ? null : Config_t_music.Singleton.GetConfigById(musicId);
            m_labelName.text = config == null ? Localization.Get("综合得分") : config.f_Name;
        }

        public void SelectMusic(uint musicId)
        {
            m_objSelected.SetActive(musicId == m_musicId);
        }

        private void OnClickSelf(GameObject go)
        {
            m_wnd.DropMusicSelect(m_musicId, m_labelName.text);
        }
    }
}
