using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A song of the dance ball's quick chat (0 stands for any); clicking it picks the song the
    /// chat line names.
    /// </summary>
    public class UI_Cell_DanceBall_QuickChatSong : MonoBehaviour
    {
        [SerializeField] UILabel m_labelName;
        [SerializeField] GameObject m_objSelected;

        private UI_DanceBall_QuickChatWnd m_wnd;

        public uint SongId { get; private set; }

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        public void InitInfo(uint songId, string name, UI_DanceBall_QuickChatWnd wnd)
        {
            SongId = songId;
            m_wnd = wnd;
            m_labelName.text = Localization.Get(name);
        }

        public void RefreshSelect(uint songId)
        {
            m_objSelected.SetActive(songId == SongId);
        }

        private void OnClickSelf(GameObject go)
        {
            m_wnd.SelectSong(SongId);
        }
    }
}
