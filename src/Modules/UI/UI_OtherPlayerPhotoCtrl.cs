using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Another player's photo shown large, after a click on one of the photo cells of the profile;
    /// the close button puts it away.
    /// </summary>
    public class UI_OtherPlayerPhotoCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_body;
        [SerializeField]
        private UITexture m_TextureIcon;
        [SerializeField]
        private GameObject m_BtnClose;

        void Awake()
        {
            UIEventListener.Get(m_BtnClose).onClick = go => Hide();
        }

        public void ShowAndReset(Texture texture, uint index, OtherPlayerInfo info)
        {
            m_TextureIcon.mainTexture = texture;
            m_body.SetActive(true);
        }

        private void Hide()
        {
            m_TextureIcon.mainTexture = null;
            m_body.SetActive(false);
        }
    }
}
