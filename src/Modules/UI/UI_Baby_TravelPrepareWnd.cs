/*
 * The window where a baby is prepared for travel. It looks up the baby by the id passed at open,
 * shows the baby's energy against the configured travel cost, and gives each of the four item
 * cells its category. On travel, energy must reach the cost and a food item must be chosen. Any
 * lucky, tool and god items chosen are added, and the id list goes to ClientBaby.StartTravel. The
 * window closes when the Baby_OnTravelSucRes message arrives; it is added and removed through the
 * base class message hooks.
 */
using Common;
using Common.Messenger;
using ClientData;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Baby_TravelPrepareWnd : UIWndBase
    {

        [SerializeField]
        private GameObject m_closeBtn;
        [SerializeField]
        private UI_Cell_Baby_TravelAddTool m_foodCell;
        [SerializeField]
        private UI_Cell_Baby_TravelAddTool m_luckyCell;
        [SerializeField]
        private UI_Cell_Baby_TravelAddTool m_toolCell;
        [SerializeField]
        private UI_Cell_Baby_TravelAddTool m_godCell;

        [SerializeField]
        private GameObject m_travelBtn;
        [SerializeField]
        private UILabel m_energyLabel;

        private BabyInfo m_babyInfo;

        /// <summary>
        /// Energy cost of one trip, read from row 0 of the baby constant config on each show.
        /// </summary>
        private uint m_travelEnergy;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_baby_travel_prepare;
        }

        public static void Create(uint babyid)
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_travel_prepare, UIFlag.none, false, babyid, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_closeBtn).onClick = Hide;
            UIEventListener.Get(m_travelBtn).onClick = OnClickTravel;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            
            // Create passes a uint, so the unboxing here must use uint exactly.
            var babyid = (uint)wndData.ExData;

            m_babyInfo = CSingleton<ClientBaby>.Singleton.GetBabyByID(babyid);

            // If the baby is unknown, the window logs an error and closes before any other setup.
            if (m_babyInfo == null)
            {
                Debug.LogError("UI_Baby_TravelPrepareWnd m_babyInfo null");
                Close();
                return;
            }

            m_travelEnergy = Config_t_baby_constant.Singleton.Array[0].f_VitalityCost_Travel;
            // Shows current energy over the cost. For example, energy 30 and cost 20 show as
            // 30/20.
            m_energyLabel.text = string.Format(Localization.Get("活力值：{0}/{1}"), m_babyInfo.m_nValue, m_travelEnergy);

            // The cells read their category only when clicked, so setting it here at show time is
            // in time.
            m_foodCell.type = ItemExpendable_2ndType.BabyFood;
            m_luckyCell.type = ItemExpendable_2ndType.BabyLucky;
            m_toolCell.type = ItemExpendable_2ndType.BabyTool;
            m_godCell.type = ItemExpendable_2ndType.BabyGod;
        }

        private void OnClickTravel(GameObject go)
        {
            // For example, energy 15 against a cost of 20 shows a tip and sends no request.
            if (m_babyInfo.m_nValue < m_travelEnergy)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("活力值不足，请先喂养"));
                return;
            }

            // Ids are added in this order: food, lucky, tool, god. An id of 0 means that cell is
            // empty.
            var list = new List<uint>();

            var foodid = m_foodCell.GetSelectId();
            if (foodid != 0)
            {
                list.Add(foodid);
            }
            else
            {
                // Food is required; without it nothing is sent.
                UIMessageMgr.ShowMessageTips(Localization.Get("请放入旅行必备的口粮"));
                return;
            }

            var luckyid = m_luckyCell.GetSelectId();
            if (luckyid != 0)
            {
                list.Add(luckyid);
            }
            
            var toolid = m_toolCell.GetSelectId();
            if (toolid != 0)
            {
                list.Add(toolid);
            }
            
            var godid = m_godCell.GetSelectId();
            if (godid != 0)
            {
                list.Add(godid);
            }

            // The window stays open until the travel success message arrives.
            CSingleton<ClientBaby>.Singleton.StartTravel(m_babyInfo.m_nID, list);
        }

        private void TravelCallback()
        {
            Close();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(MessengerEventDef.Baby_OnTravelSucRes, TravelCallback);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(MessengerEventDef.Baby_OnTravelSucRes, TravelCallback);
        }

        private void Hide(GameObject go)
        {
            Close();
        }
    }
}
