/*
 * Lists the VIP daily rewards for the player's current level and sex, and claims them. OnShowWnd
 * sets the background and calls Reset. Reset parses the level's male or female reward string into
 * items, and UpdateRewards lays them out in pooled GoodsItemCtrl cells. Claiming first checks
 * eligibility locally in ClientVIP, then sends the request. On success it records the server's
 * last reward time, opens the reward window and hides this one. Closing the window also attempts a
 * claim.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityGMClient;
namespace Modules.UI
{
    public class UI_VIPDailyRewardWnd : UI_VagueBackgroundWnd
    {
        [SerializeField]
        UILabel m_labelVIPLevel;

        [SerializeField]
        UIGrid m_grid;
        
        [SerializeField]
        GameObject m_buttonReceive;

        [SerializeField]
        UIScrollView m_scrollView;

        [SerializeField]
        UITextureEx m_Bg;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_vip_daily_reward; }
        }        

        // Use this for initialization
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // The receive button is bound here, once, when the window first starts.
            UIEventListener.Get(this.m_buttonReceive).onClick = OnClickReceive;
        }

        void OnClickReceive(GameObject go)
        {
            int remainDays;
            ClientVIP.CanGetVipDailyReward result;
            string whyCanNot;
            // CanGetDailyReward returns the reason text in whyCanNot when the claim is refused,
            // and that text is shown as a tip. The other out values are not used here.
            if (CSingleton<ClientVIP>.Singleton.CanGetDailyReward(CSingleton<ClientVIP>.Singleton.VIPInfo.m_nLevel, out remainDays, out result, out whyCanNot))
            {
                // The wait overlay stays up until OnRewardReturn takes it down.
                UIMessageMgr.ShowMsgWait(true, "");
                Common.AppInterface.ClientHandle.SendMsgGetVIPDailyReward(OnRewardReturn);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(whyCanNot);
            }
        }

        void OnRewardReturn(GameMsg_S2C_GetVIPDailyRewardResult r)
        {
            UIMessageMgr.ShowMsgWait(false, "");
            // A message code of 0 means success. Any other code shows a generic failure tip and
            // leaves the stored VIP info unchanged.
            if (r.m_nMsgCode == 0)
            {
                // The last reward time from the server is written into ClientVIP, so later local
                // eligibility checks see that the reward was claimed.
                CSingleton<ClientVIP>.Singleton.VIPInfo.m_nRewardTime = r.m_nLastRewardTime;
                Item_t_vip levelConfig = Config_t_vip.Singleton.GetConfig(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel);
                // The reward list is rebuilt from config for the reward window rather than taken
                // from the reply. Boys get f_DailyRewardM and all other sexes f_DailyRewardF.
                List<RewardItemElem> dailyRewards = GameHelper.ParseRewardItems(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? levelConfig.f_DailyRewardM : levelConfig.f_DailyRewardF);
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_vip, dailyRewards);
                UIManager.HideUIWnd(this.UIFlag);
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("未知原因，领取失败。"));
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_Bg.SetMainTexture("CommonTex/", "panel_bg_new", true, false, false);
            Reset() ;
        }
        readonly List<GoodsItemCtrl> m_rewards = new List<GoodsItemCtrl>();
        
        void Reset()
        {
            // The wait overlay is shown and hidden within this same synchronous call.
            UIMessageMgr.ShowMsgWait(true, "");
            ushort vipLevel = CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel;
            this.m_labelVIPLevel.text = string.Format(Localization.Get("VIP{0} 每日奖励"), vipLevel);

            Item_t_vip levelConfig = Config_t_vip.Singleton.GetConfig(vipLevel);
            List<RewardItemElem> dailyRewards = GameHelper.ParseRewardItems(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? levelConfig.f_DailyRewardM : levelConfig.f_DailyRewardF);

            // Each parsed reward entry becomes one ClientItemData with its ID and count, in config
            // order.
            ClientItemData[] items = new ClientItemData[dailyRewards.Count];
            for (int i = 0; i < dailyRewards.Count; ++i )
            {
                items[i] = ClientItemData.CreateItem(dailyRewards[i].m_nItemID, dailyRewards[i].m_nCount);
            }
            this.UpdateRewards(items);
            UIMessageMgr.ShowMsgWait(false, "");
        }

        protected override void CloseWindow()
        {
            // Closing through CloseWindow first tries to claim. The eligibility check still
            // decides whether a request is sent or a tip is shown.
            OnClickReceive(null);
            base.CloseWindow();
        }
        /// <summary>
        /// Cells are pooled in m_rewards. New cells are created only when the list grows, and
        /// leftover cells are hidden. For example, 3 rewards with 5 cached cells refills cells 0 to
        /// 2 and hides cells 3 and 4. An empty or null array returns at once, so cells from an
        /// earlier call stay as they were.
        /// </summary>
        void UpdateRewards(ClientItemData[] rewards)
        {
            if (rewards == null || rewards.Length < 1)
            {
                return;
            }

            for (int i = 0; i < rewards.Length; ++i)
            {
                ClientItemData data = rewards[i];

                GoodsItemCtrl reward = i < m_rewards.Count ? m_rewards[i] : null;

                if (reward == null)
                {
                    // A new cell is parented under the grid and registered with the scroll view
                    // once. Reused cells only get new data and scale.
                    reward = NGUITools.AddChild(this.m_grid.gameObject, GoodsItemCtrl.prefab).GetComponent<GoodsItemCtrl>();
                    reward.Show(data);
                    reward.SetScale(GoodsItemCtrl.minScale);
                    reward.AddScrollView(m_scrollView);
                    m_rewards.Add(reward);
                }
                else
                {
                    reward.Show(data);
                    reward.SetScale(GoodsItemCtrl.minScale);
                }
            }
            for (int i = rewards.Length; i < m_rewards.Count; ++i)
            {
                m_rewards[i].Hide();
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Hiding removes this window's ID from the game logic's first-login window list.
            CSingleton<GameLogic>.Singleton.RemoveFirstLoginShowWnds(m_UIID);
        }

        public void OnEnable()
        {
            // The grid is laid out again every time the component is enabled.
            m_grid.Reposition();
        }
    }
}
