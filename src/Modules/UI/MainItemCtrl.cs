using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// One of the challenge hub's three modes: its picture, whether it is open, and (for the idol
    /// compete) why the player cannot compete now. Clicking an open mode shows its detail.
    /// </summary>
    public class MainItemCtrl : MonoBehaviour
    {
        [SerializeField] UITexture m_texBg;
        [SerializeField] UIWidget m_redPointParent;
        [SerializeField] GameObject m_objLock;
        [SerializeField] UILabel m_labelTimeTip;

        private eChangeType m_Type;
        private bool m_IsOpen;

        public UIWidget RedPointParent
        {
            get { return m_redPointParent; }
        }

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        public void InitInfo(eChangeType type, bool isOpen)
        {
            m_Type = type;
            m_IsOpen = isOpen;
            m_objLock.SetActive(!isOpen);
        }

        public void SetTextture(Texture tex)
        {
            m_texBg.mainTexture = tex;
        }

        public void Clear()
        {
            m_texBg.mainTexture = null;
        }

        public void SetIdolCompeteTimeTip()
        {
            ClientIdol idol = CSingleton<ClientIdol>.Singleton;
            m_labelTimeTip.text = idol.isCanCompete ? "" : idol.cantCompeteHint;
        }

        private void OnClickSelf(GameObject go)
        {
            if (m_IsOpen)
            {
                Messenger<eChangeType>.Broadcast("ShowChallengeDetailInfo", m_Type);
            }
        }
    }
}
