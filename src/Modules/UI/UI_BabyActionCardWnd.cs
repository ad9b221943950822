using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The baby's action cards: every card that motion study unlocks, those not reached yet shown
    /// locked. Using a card the player has makes the baby play it; one the player lacks opens
    /// quick buy.
    /// </summary>
    public class UI_BabyActionCardWnd : UI_AutoSortDepthWnd, UI_BabyActionCardItem.IHandler
    {
        [SerializeField] private GameObject m_btnModel;
        [SerializeField] private BackAndForthWindow m_anim;
        [SerializeField] private UI_BabyActionCardItem m_objItem;
        [SerializeField] private UIGrid m_grid;
        private uint m_babyID;
        private List<UI_BabyActionCardItem> m_items = new List<UI_BabyActionCardItem>();

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_baby_action_card; }
        }

        public static void Create(uint babyID)
        {
            UIManager.ShowUISync(UIFlag.ui_room_common, UIFlag.ui_baby_action_card, UIFlag.none, false, babyID, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnModel).onClick = (x) => { Hide(); };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_babyID = (uint)wndData.ExData;
            m_anim.Show();

            int count = 0;
            foreach (Item_t_baby_study2 row in Config_t_baby_study2.Singleton.Array)
            {
                foreach (uint cardID in GameHelper.ParseUIntArray(row.f_AnimCardID))
                {
                    Item_t_animation_card card = Config_t_animation_card.Singleton.GetConfig(cardID);
                    if (card == null)
                    {
                        continue;
                    }
                    if (m_items.Count <= count)
                    {
                        m_items.Add(m_objItem.Instantiate<UI_BabyActionCardItem>(m_grid.transform));
                    }
                    m_items[count].Reset(card, this);
                    m_items[count].Show = true;
                    count++;
                }
            }
            for (int i = count; i < m_items.Count; i++)
            {
                m_items[i].Show = false;
            }
            m_grid.Reposition();
        }

        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = Close;
        }

        void UI_BabyActionCardItem.IHandler.OnClickUse(UI_BabyActionCardItem self)
        {
            CSingleton<ClientBaby>.Singleton.ExecuteBabyAction(m_babyID, self.Config.f_id, res =>
            {
                if (res == EExecuteActionRes.EExecuteActionRes_Success)
                {
                    Hide();
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get(res.ToString()));
                }
            });
        }

        void UI_BabyActionCardItem.IHandler.OnClickBuy(UI_BabyActionCardItem self)
        {
            UI_QuickBuyWnd.CreateWnd(self.Config.f_item, 1, self.Reset);
        }
    }
}
