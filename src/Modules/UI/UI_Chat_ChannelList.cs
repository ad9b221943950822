using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The world chat bar's channel list: one check box a channel (its mIndex is the eChatChannel),
    /// ticked while the channel's lines are shown in the bar. Untick a channel to hide its lines.
    /// </summary>
    public class UI_Chat_ChannelList : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Root;
        [SerializeField]
        private GameObject m_BtnClose;
        [SerializeField]
        private UICheckBox[] m_Channels;

        void Awake()
        {
            UIEventListener.Get(m_BtnClose).onClick = go => Hide();
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].onChange = OnChannelChange;
        }

        public void Show()
        {
            for (int i = 0; i < m_Channels.Length; i++)
                m_Channels[i].Set(!CSingleton<ClientChat>.Singleton.CheckChannelHide((eChatChannel)m_Channels[i].mIndex), false);
            m_Root.SetActive(true);
        }

        public void Hide()
        {
            m_Root.SetActive(false);
        }

        private void OnChannelChange(UICheckBox checkBox)
        {
            CSingleton<ClientChat>.Singleton.SetChannelHide((eChatChannel)checkBox.mIndex, !checkBox.value);
        }
    }
}
