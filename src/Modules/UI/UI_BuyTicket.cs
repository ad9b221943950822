/*
 * Shows a ticket-purchase popup for a scene. InitTickets reads the scene's admission-ticket
 * rewards from Config_t_scene_pay and clones a hidden template cell into Grid for up to three of
 * them. OnHideWnd hides those clones and forgets them. The window closes from the close button or
 * when a "Str_UseTicketRes" message arrives; both paths play the back-and-forth animation and hide
 * the window through UIManager from its OnHide callback.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using NewPlayer;
using Room;
using UnityEngine;

namespace Modules.UI
{
   
    public class UI_BuyTicket : UIWndBase
    {
      
        [SerializeField] private GameObject BtnClose = null;
        [SerializeField] private UI_TravelWorld_Ticket prefab;
        [SerializeField] private Transform Grid;
        [SerializeField] private BackAndForthWindow m_anim;
        [SerializeField] private UISprite Mask = null;
        [SerializeField] private Transform Wnd=null;
        [SerializeField] private UILabel Title = null;
        [SerializeField] private UILabel Tip = null;
        /// <summary>
        /// Holds the clones created by InitTickets; OnHideWnd hides each one and then empties the
        /// list.
        /// </summary>
        private List<UI_TravelWorld_Ticket> m_PrefabList = new List<UI_TravelWorld_Ticket>();

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // RemoveMessage removes this listener with the same handler, so the two must stay
            // paired.
            Messenger.AddListener("Str_UseTicketRes", OnCloseHandler);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("Str_UseTicketRes", OnCloseHandler);
        }
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_buyticket;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(BtnClose).onClick = go => OnCloseHandler();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // Shrinks the panel to a tenth of its size and makes the mask fully transparent before
            // the base show logic, so each showing starts from the same small, invisible state.
            Wnd.localScale=new Vector3(0.1f,0.1f,1);
            Mask.color = new Color(1, 1, 1, 0);
            base.OnShowWnd(wndData);
            Title.text = Localization.Get("旅游购票");
            Tip.text = Localization.Get("PS：购买旅游票进入场景，樱桃币收益可增加20%。");
        }

        public  void InitTickets(uint sceneID)
        {

            // The template itself stays hidden; only its clones are shown.
            prefab.Show = false;
            if (Config_t_scene_pay.Singleton.ConfigDict.ContainsKey(sceneID))
            {
                List<GameHelper.RewardItem> rewards =
                    GameHelper.ParseRewards(Config_t_scene_pay.Singleton.ConfigDict[sceneID].f_AdmissionTickets);
                // Caps the cells at three: five rewards yield three tickets, and two rewards yield
                // two.
                int count = rewards.Count < 3 ? rewards.Count : 3;//UGUI _TravelWorld_Ticket 只有三个

                for (int i = 0;i<count;i++)
                {
                  
                        UI_TravelWorld_Ticket item = prefab.Instantiate<UI_TravelWorld_Ticket>(Grid);
                        item.gameObject.SetActive(true);
                        m_PrefabList.Add(item);
                        // Each clone gets its reward, its position index and the scene ID.
                        item.Reset(rewards[i], i, sceneID);
                     
                }
                // Lays out the new cells once all of them are parented under Grid.
                Grid.GetComponent<UIGrid>().Reposition();
            }
            else
            {
                Debug.LogError("Config_t_scene_pay dot config id:"+ sceneID);
            }
            
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            foreach (var tickets in m_PrefabList)
            {
                tickets.HideUI();
            }
            m_PrefabList.Clear();
        }
        
        #region private

        private void OnCloseHandler()
        {
            m_anim.Hide();
            m_anim.OnHide= ()=>{ UIManager.HideUIWnd(m_UIID); };
        }
        #endregion
    }
}
