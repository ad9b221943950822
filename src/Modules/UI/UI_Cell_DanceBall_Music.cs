using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A song of the dance ball's song choice: its name and the star it is danced at; clicking it
    /// chooses it.
    /// </summary>
    public class UI_Cell_DanceBall_Music : MonoBehaviour
    {
        [SerializeField] UILabel m_labelName;
        [SerializeField] GameObject m_objSelected;
        [SerializeField] UIGrid m_gridStar;
        [SerializeField] GameObject m_cellStar;

        private List<UISprite> m_listStar = new List<UISprite>();
        private uint m_musicId;
        private UI_DanceBall_MusicWnd m_wnd;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        /// <summary>One star mark for each star up to the cap.</summary>
        public void InitStarInfo(uint maxStar)
        {
            for (int i = 0; i < maxStar; i++)
            {
                GameObject go = NGUITools.AddChild(m_gridStar.gameObject, m_cellStar);
                go.SetActive(true);
                m_listStar.Add(go.GetComponent<UISprite>());
            }
            m_gridStar.Reposition();
        }

        public void InitInfo(Item_t_music music, byte star, UI_DanceBall_MusicWnd wnd)
        {
            m_musicId = music.f_MusicId;
            m_wnd = wnd;
            m_labelName.text = music.f_Name;
            for (int i = 0, count = m_listStar.Count; i < count; i++)
            {
                m_listStar[i].spriteName = i < star ? "star_yellow" : "star_gray";
            }
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void OnCurMusic(uint musicId)
        {
            m_objSelected.SetActive(musicId == m_musicId);
        }

        private void OnClickSelf(GameObject go)
        {
            m_wnd.OnSelectMusic(m_musicId);
        }
    }
}
