/*
 * Shows a read-only card for a dance group passed in as window data: badge, name, announcement,
 * the leader with an optional VIP icon, the member count against the level's cap, and the tree,
 * base and spring levels. If a show comes with no window data, the last group passed in is shown
 * again.
 */
using UnityEngine;
using Modules.UI;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;

namespace Modules.UI
{
    /// <summary>
    /// 舞团信息界面
    /// </summary>
    public sealed class UI_DanceGroupInfoWnd : UIWndBase
    {
        [SerializeField] private UITexture iconTex;
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private UILabel dgNameLbl;//舞团名字
        [SerializeField] private UILabel annContentLbl;//舞团宣言
        [SerializeField] private UILabel leaderNameLbl;//团长名
        [SerializeField] private UILabel memberCountLbl;//成员数量
        [SerializeField] private UILabel treeLvLbl;//树等级
        [SerializeField] private UILabel baseLvLbl;//基地等级
        [SerializeField] private UILabel springLvLbl;//温泉等级
        [SerializeField] private UITexture badgeIcon; //徽章贴图

        /// <summary>
        /// Leader name positions: vec1 is used when the VIP icon is shown, and that icon's -30
        /// offset places it left of the name; vec2 is used when there is no icon.
        /// </summary>
        Vector3 vec1 = new Vector3(100, 0, 0);
        Vector3 vec2 = new Vector3(42, 0, 0);

        /// <summary>
        /// Created for the first VIP leader shown and reused afterwards; later shows only change
        /// its level.
        /// </summary>
        private UI_VIPIcon m_vipIcon = null;

        private DanceGroupListInfo CurrData;
        
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dg_info;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                // An ExData of another type makes the as-cast give null, so ShowInfo then shows
                // nothing new.
                CurrData = wndData.ExData as DanceGroupListInfo;
            }

            ShowInfo(CurrData);
        }

        void ClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        void ShowInfo(DanceGroupListInfo info)
        {
            if (info!=null)
            {
                if (info.m_nIsCustomPhoto)
                {
                    // Custom badges load from the web by server ID and group ID; the texture is
                    // set in the callback rather than directly in this method.
                    BadgeLoadHelp.Instance.LoadBadgeFromWeb(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.m_nDanceGroupID,_data => { badgeIcon.mainTexture = _data.texture; });
                }
                else
                {
                    BadgeLoadHelp.Instance.GetDefaultBadge(_data => { badgeIcon.mainTexture = _data;});
                }
                dgNameLbl.text = info.m_strName;
                annContentLbl.text = info.m_strAnnouncement;
                leaderNameLbl.text = info.m_strLeaderName;

                // The icon is shown only for a VIP level above 0 that the leader has not hidden;
                // otherwise the name moves to vec2 and any existing icon is set to level 0.
                if (info.m_nLeaderVIPLv > 0 && !info.m_bLeaderHideVIP)
                {
                    leaderNameLbl.cachedTransform.localPosition = vec1;

                    if (m_vipIcon == null)
                    {
                        m_vipIcon = UI_VIPIcon.AddNewVipIcon(info.m_nLeaderVIPLv,
                            leaderNameLbl.cachedTransform, new Vector3(-30, 0, 0), 0.8f);
                    }
                    else
                    {
                        m_vipIcon.SetVipLevel(info.m_nLeaderVIPLv);
                    }
                }
                else
                {
                    leaderNameLbl.cachedTransform.localPosition = vec2;
                    if (m_vipIcon != null)
                    {
                        m_vipIcon.SetVipLevel(0);
                    }
                }

                // Stays 0 when the upgrade config has no row for the group level, so 12 members
                // would then read 12/0.
                uint memberMaxCount = 0;
                Item_t_dance_company_upgrade cf = Config_t_dance_company_upgrade.Singleton.GetConfig(info.m_nLevel);
                if (cf != null)
                {
                    memberMaxCount = cf.f_UpperLimit;
                }
                memberCountLbl.text = string.Format("{0}/{1}",info.m_nMemberCount.ToString(),memberMaxCount.ToString());
                treeLvLbl.text = info.m_nTreeLv.ToString();
                baseLvLbl.text = info.m_nLevel.ToString();
                springLvLbl.text = info.m_nSpringLv.ToString();
            }
        }
        
    }
}
