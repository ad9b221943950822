/*
 * Lists an album's collection rewards and lets the player claim them. ResetRewards chooses the
 * male or female reward string by the player's sex, parses it, and fills reusable widgets that
 * each pair a reward with its condition and the album's progress data. When a claim is clicked,
 * GetReward sends the album id and reward index to the server and shows a wait indicator until the
 * reply arrives. On success it notifies the opener, then either closes the window or marks the
 * index as received and rebuilds the list. It also opens the item-reward popup for the claimed
 * item. Error codes are shown as a localized message box.
 */
using ClientData;
using Common;
using System;
using System.Collections.Generic;
using UnityGMClient;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_StarlightTheatreRewardWnd : UI_VagueBackgroundWnd
    {
        [SerializeField]
        private UILabel m_labelTitle;
        [SerializeField]
        private UIScrollView m_scroll;
        [SerializeField]
        private UIGrid m_grid;
        [SerializeField]
        private UI_StarlightTheatreRewardWidget m_widgetTemplate;
        private Content m_content;
        private List<UI_StarlightTheatreRewardWidget> m_widgets = new List<UI_StarlightTheatreRewardWidget>();
        /// <summary>
        /// Holds the rewards parsed by the last ResetRewards. GetReward indexes it by the claimed
        /// index to build the reward popup.
        /// </summary>
        private List<GameHelper.RewardItem> m_rewardsList = new List<GameHelper.RewardItem>();
        /// <summary>
        /// Number of widgets that reported CanReceive during the last ResetRewards; GetReward uses
        /// it to decide whether to close after a claim.
        /// </summary>
        private int m_canReceiveCount = 0;

        protected override UIFlag UIFlag => UIFlag.ui_starlight_theatre_reward;

        public override void OnShowWnd(UIWndData wndData)
        {
            m_content = (Content)wndData.ExData;
            base.OnShowWnd(wndData);

            m_labelTitle.text = Localization.Get(m_content.Config.f_AlbumName);
            ResetRewards();
        }

        /// <summary>
        /// Reuses existing widgets and only creates new ones for extra rewards. Any widgets beyond
        /// the current reward count are hidden.
        /// </summary>
        private void ResetRewards()
        {
            var config = m_content.Config;
            // Indexed in parallel with the parsed rewards, so it needs at least as many entries as
            // the reward string yields items.
            int[] diamondCounts = config.RewardConditions;
            string reward = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? config.f_RewardMale : config.f_RewardFemale;
            m_rewardsList = GameHelper.ParseRewards(reward);
            m_canReceiveCount = 0;
            for (int i = 0; i < m_rewardsList.Count; i++)
            {
                UI_StarlightTheatreRewardWidget widget;
                if (i < m_widgets.Count)
                {
                    widget = m_widgets[i];
                }
                else
                {
                    widget = m_widgetTemplate.Instantiate<UI_StarlightTheatreRewardWidget>(m_grid.transform);
                    widget.OnClickReceiveEvent = GetReward;
                    m_widgets.Add(widget);
                }
                widget.Show = true;
                // The widget works out CanReceive from the condition, the album data and its
                // index, so the counter below is read only after Reset.
                widget.Reset(m_rewardsList[i].ItemID, m_rewardsList[i].ItemCount, diamondCounts[i], m_content.Data, i);
                if (widget.CanReceive)
                {
                    m_canReceiveCount++;
                }
            }
            for (int i = m_rewardsList.Count; i < m_widgets.Count; i++)
            {
                m_widgets[i].Show = false;
            }
            // Reorders the grid after widgets are shown or hidden.
            m_grid.Reposition();
        }

        /// <summary>
        /// The index is the widget's position in m_rewardsList. The same byte is sent to the
        /// server, added to the album's received list and used to look up the item shown in the
        /// popup.
        /// </summary>
        private void GetReward(byte index)
        {
            UIMessageMgr.ShowMsgWait(true, "");
            // The album id is narrowed to short for this request.
            AppInterface.ClientHandle.SendMsg_Perform_GetAlbumReward((short)m_content.Config.f_AlbumID, index, (r) =>
            {
                UIMessageMgr.ShowMsgWait(false, "");

                if (r.m_nMsgCode == 0)
                {
                    m_content.OnReceiveReward(index);
                    // With fewer than two claimable rewards before this claim, this one was the
                    // last, so the window closes. Otherwise the index is recorded locally so the
                    // rebuilt list shows it as received.
                    if (m_canReceiveCount < 2)
                    {
                        CloseWindow();
                    }
                    else
                    {
                        if (!m_content.Data.m_gotReward.Contains(index))
                        {
                            m_content.Data.m_gotReward.Add(index);
                        }
                        ResetRewards();
                    }

                    List<RewardItemElem> rewards = new List<RewardItemElem>();
                    // m_rewardsList is still valid here, because ResetRewards parses it again from
                    // the same config and sex, which gives the same items.
                    uint itemID = m_rewardsList[index].ItemID;
                    uint itemNum = (uint)m_rewardsList[index].ItemCount;
                    RewardItemElem reward = new RewardItemElem
                    {
                        m_nItemID = itemID,
                        m_nCount = itemNum
                    };
                    rewards.Add(reward);
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_vip, rewards);
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(r.m_nMsgCode.ToString()));
                }
            });
        }

        public class Content
        {
            public Item_t_perform_album Config;
            public PerformAlbumInfo Data;
            public Action<byte> OnReceiveReward;
        }
    }
}
