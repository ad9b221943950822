using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The idol compete (观摩赛): it asks the server for the compete's state and shows the time
    /// left in the step, the ranking, a row (UI_IdolRankItem) a group, and the step's songs, a row
    /// (UI_IdolSoundItem) a song, whose start asks the server. The gather window that it came from
    /// is hidden while it is open, as the playoff window does.
    /// </summary>
    public class UI_IdolCompeteWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_btnBack;
        [SerializeField]
        private UI_LabelCountDown m_labelTime;
        [SerializeField]
        private UIGrid m_gridRank;
        [SerializeField]
        private UI_IdolRankItem m_rankTemplate;
        [SerializeField]
        private UIGrid m_gridSound;
        [SerializeField]
        private UI_IdolSoundItem m_soundTemplate;

        private readonly List<UI_IdolRankItem> m_rankItems = new List<UI_IdolRankItem>();
        private readonly List<UI_IdolSoundItem> m_soundItems = new List<UI_IdolSoundItem>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_compete;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnBack).onClick = go => Close();
            m_rankTemplate.gameObject.SetActive(false);
            m_soundTemplate.gameObject.SetActive(false);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger.AddListener("msg_idolGetCompeteMessageFinish", OnGetCompeteMessageFinish);
            Common.Messenger.Messenger.AddListener("msg_idolGetCompeteMessageFailed", OnGetCompeteMessageFailed);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener("msg_idolGetCompeteMessageFinish", OnGetCompeteMessageFinish);
            Common.Messenger.Messenger.RemoveListener("msg_idolGetCompeteMessageFailed", OnGetCompeteMessageFailed);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (UIManager.GetUIWnd(UIFlag.ui_bulim_gather) != null)
            {
                UIManager.GetUIWnd(UIFlag.ui_bulim_gather).CachedGameObject.SetActive(false);
            }
            CSingleton<ClientIdol>.Singleton.isDanceEndToCompetePanel = false;
            UIMessageMgr.ShowMsgWait(true);
            CSingleton<ClientIdol>.Singleton.SendMsgGetCompeteMessage();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (PreUIID == UIFlag.ui_bulim_gather && UIManager.GetUIWnd(UIFlag.ui_bulim_gather) != null)
            {
                UIManager.GetUIWnd(UIFlag.ui_bulim_gather).CachedGameObject.SetActive(true);
            }
        }

        private void OnGetCompeteMessageFinish()
        {
            UIMessageMgr.ShowMsgWait(false);
            m_labelTime.Show("{0:D2}:{1:D2}:{2:D2}", CSingleton<ClientIdol>.Singleton.remainTime);
            List<IdolBattleGroupInfo> list = CSingleton<ClientIdol>.Singleton.competeRankList;
            for (int i = 0; i < list.Count; i++)
            {
                if (i == m_rankItems.Count)
                {
                    m_rankItems.Add(NGUITools.AddChild(m_gridRank.gameObject, m_rankTemplate.gameObject).GetComponent<UI_IdolRankItem>());
                }
                m_rankItems[i].gameObject.SetActive(true);
                m_rankItems[i].Init((byte)(i + 1), list[i]);
            }
            for (int i = list.Count; i < m_rankItems.Count; i++)
            {
                m_rankItems[i].gameObject.SetActive(false);
            }
            m_gridRank.Reposition();
            List<ClientIdolMusicInfo> songs = CSingleton<ClientIdol>.Singleton.GetCompeteMusicList();
            for (int i = 0; i < songs.Count; i++)
            {
                if (i == m_soundItems.Count)
                {
                    m_soundItems.Add(NGUITools.AddChild(m_gridSound.gameObject, m_soundTemplate.gameObject).GetComponent<UI_IdolSoundItem>());
                }
                m_soundItems[i].gameObject.SetActive(true);
                m_soundItems[i].Clean();
                m_soundItems[i].Init(songs[i]);
            }
            for (int i = songs.Count; i < m_soundItems.Count; i++)
            {
                m_soundItems[i].gameObject.SetActive(false);
            }
            m_gridSound.Reposition();
        }

        private void OnGetCompeteMessageFailed()
        {
            UIMessageMgr.ShowMsgWait(false);
            Close();
            UIMessageMgr.ShowMessageTipsById("IdolGetCompeteMessageFailed");
        }
    }
}
