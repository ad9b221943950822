/*
 * Shows the player's dance group summary, or a join prompt when the player has no group. Awake
 * wires the join button, the notice input's submit, and listeners for group search and
 * announcement-update replies; OnDestroy removes those listeners. Reset fills the labels from
 * ClientDanceRegiment, starts a search by the group's ID whose reply sets the rank label, and
 * loads a custom or default badge. It shows the notice input only to members with the
 * update-announcement right. A submitted notice is checked, sent with a wait indicator up, and a
 * successful reply runs Reset again.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalModule;
using ClientData;
using Common.Messenger;
using UnityGMClient;

namespace Modules.UI
{
    public class UICrewCtrl : MonoBehaviour
    {
        [SerializeField]
        private UITexture   m_TxIcon;

        ////群主名称
        [SerializeField]
        private UILabel     m_labelLeaderName;
        ////群人数
        [SerializeField]
        private UILabel     m_labelCrewNum;
        ////群编号
        [SerializeField]
        private UILabel     m_labelCrewID;
        ////群名称
        [SerializeField]
        private UILabel     m_labelCrewName;
        ////群等级
        [SerializeField]
        private UILabel     m_labelCrewRank;
        ////群公告
        [SerializeField]
        private UIInput     m_inputCrewNotice;
        ////群简介
        [SerializeField]
        private UILabel     m_labelAnnouncement;

        /// <summary>
        /// Active only while the player is in a group; m_DotCrewRoot is its opposite and holds the
        /// join prompt.
        /// </summary>
        [SerializeField]
        private GameObject  m_CrewRoot;
        [SerializeField]
        private GameObject m_DotCrewRoot;

        [SerializeField]
        private UISprite m_spriteJoinCrew;

        /// <summary>
        /// Listeners are added in Awake and removed in OnDestroy, so replies still arrive while the
        /// object is inactive.
        /// </summary>
        public void Awake()
        {
            UIEventListener.Get(m_spriteJoinCrew.cachedGameObject).onClick = OnJoinCrewClick;
            EventDelegate.Add(m_inputCrewNotice.onSubmit, OnCrewNoticeSubmit);
            Messenger<List<DanceGroupListInfo>,int>.AddListener("SearchDanceGroupRes", SearchDanceGroupRes);
            Messenger<GameMsg_S2C_DanceGroup_UpdateAnnouncementRes>.AddListener("DanceGroupUpdateAnnouncement", new Common.Messenger.Callback<GameMsg_S2C_DanceGroup_UpdateAnnouncementRes>(DanceGroupUpdateAnnouncementRes));
        }

        public void OnDestroy()
        {
            Messenger<List<DanceGroupListInfo>,int>.RemoveListener("SearchDanceGroupRes", SearchDanceGroupRes);
            Messenger<GameMsg_S2C_DanceGroup_UpdateAnnouncementRes>.RemoveListener("DanceGroupUpdateAnnouncement", DanceGroupUpdateAnnouncementRes);
        }

        private void DanceGroupUpdateAnnouncementRes(GameMsg_S2C_DanceGroup_UpdateAnnouncementRes res)
        {
            // The wait indicator raised by OnCrewNoticeSubmit is cleared on every reply. Code 0
            // redraws the panel; any other code is turned into a string and used as a localization
            // key for the tip.
            UIMessageMgr.ShowMsgWait(false);
            if (res.m_nMsgCode == 0)
            {
                Reset();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get(res.m_nMsgCode.ToString()));
            }
        }

        private void OnCrewNoticeSubmit()
        {
            string content = m_inputCrewNotice.value;
            // The value is read and written back as it is; nothing is trimmed or changed here.
            m_inputCrewNotice.value = content;

            string sensitiveWord = string.Empty;
            
            // An empty notice only shows a prompt tip; no message is sent.
            if (string.IsNullOrEmpty(content))
            {
                UIMessageMgr.ShowMessageTipsById("DanceGroup_InputAnnouncement");
                return;
            }
            // The content goes in by ref and the offending word comes back for the tip; when a
            // match is found nothing is sent.
            if (FilterSensitiveWords.IsContainSensitiveWords(ref content, out sensitiveWord))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), sensitiveWord));
                return;
            }
            ClientDanceRegiment.Singleton.SendMsgDanceGroupUpdateAnnoncement(content);
            // Stays up until DanceGroupUpdateAnnouncementRes hides it.
            UIMessageMgr.ShowMsgWait(true);
        }

        private void SearchDanceGroupRes(List<DanceGroupListInfo> list,int rank)
        {
            // The rank changes only when the search returned at least one entry; an empty or null
            // list leaves the previous rank text.
            if(list!=null && list.Count>0)
                m_labelCrewRank.text = rank.ToString();
        }

        private void OnJoinCrewClick(GameObject go) {

            // While the dance group function is locked, a lock tip is shown instead of opening the
            // group list.
            if (!FuncOpenManager.Singleton.IsEnabled(eFuncOpenKey.DanceGroup))
            {
                FuncOpenManager.Singleton.PopLockTips(eFuncOpenKey.DanceGroup);
                return;
            }

            UIManager.ShowUISync(UIFlag.ui_dance_regiment, UIFlag.ui_dance_regiment_list);
        }

        public void Reset() {

            // Not in a group: only the roots are switched and the group labels keep whatever text
            // they had.
            if (!ClientDanceRegiment.Singleton.IsJoinDanceGroup)
            {
                m_DotCrewRoot.SetActive(true);
                m_CrewRoot.SetActive(false);
                return;
            }

            m_DotCrewRoot.SetActive(false);
            m_CrewRoot.SetActive(true);

            DanceGroupInfo data = ClientDanceRegiment.Singleton.CurrDanceGroupInfo;
            // The search is asynchronous; the rank label is filled later by SearchDanceGroupRes,
            // not in this method.
            ClientDanceRegiment.Singleton.SearchDanceGroupById(data.BaseInfo.m_nID);
            int count = ClientDanceRegiment.Singleton.CurrMemberCount;
            string name = ClientDanceRegiment.Singleton.SelfDGName;
            string id = ClientDanceRegiment.Singleton.SelfDGID.ToString();
            string leaderName = ClientDanceRegiment.Singleton.LeaderInfo.m_strName;


            m_labelCrewName.text = name;
            m_labelCrewID.text = id;
            m_labelAnnouncement.text = data.BaseInfo.m_strAnno;
            // The leader's name is passed through Localization.Get rather than shown directly.
            m_labelLeaderName.text = Localization.Get(leaderName);
            m_labelCrewNum.text = count.ToString();

            // Both badge paths set the icon inside a callback, so the texture may appear after
            // Reset returns.
            if (data.BaseInfo.m_nIsCustomPhoto)
            {
                Common.BadgeLoadHelp.Instance.LoadBadgeFromWeb(
                    ClientPlayer.Singleton.RoleInfo.SereverID,
                    ClientDanceRegiment.Singleton.CurrDanceGroupInfo.BaseInfo.m_nID,
                    (BadgeItem _data) =>
                    {
                        m_TxIcon.mainTexture = _data.texture;
                    });
            }
            else 
            {
                Common.BadgeLoadHelp.Instance.GetDefaultBadge((Texture2D _data) =>
                {
                    m_TxIcon.mainTexture = _data;
                });
            }

            uint roleID = ClientPlayer.Singleton.RoleInfo.RoleID;

            // The notice input is shown only when the player's role ID has the UpdateAnnouncement
            // right.
            if (!ClientDanceRegiment.Singleton.HasRight(roleID, ePosJurisdiction.UpdateAnnouncement))
            {
                m_inputCrewNotice.gameObject.SetActive(false);
            }
            else
            {
                m_inputCrewNotice.gameObject.SetActive(true);
            }

            // Overwrites any unsent edit in the input with the stored announcement.
            m_inputCrewNotice.value = data.BaseInfo.m_strAnno;
        }
    }

}
