/*
 * Shows the dance group's sign card rewards and lets the player sign when the client state allows
 * it. Listeners for the sign result and for ad rewards are registered through RegisterMessage and
 * removed through RemoveMessage, not in the show and hide handlers. On show, the card's item list
 * is read and a coroutine rebuilds one item view per entry, then refreshes the sign button a frame
 * later. A successful sign result, or an ad reward of the dance-sign type, opens the item reward
 * window built from the same item list and refreshes the button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;


namespace Modules.UI
{
    /// <summary>
    /// 舞团签卡
    /// </summary>
    public sealed class UI_DGSignCardWnd : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private UIGrid grid;

        [SerializeField] private UISprite signCardBtn;
        /// <summary>
        /// Reward item views created by ShowUI; they are hidden on close and destroyed on the next show.
        /// </summary>
        private List<GoodsItemCtrl> listRewardItem = new List<GoodsItemCtrl>();
        
        /// <summary>
        /// Item list read from the dance group client on each show; both the grid views and the
        /// reward window are built from this list.
        /// </summary>
        private List<ClientItemData> CurrItemDataList = new List<ClientItemData>();
        
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dg_card;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_DanceGroup_SignRes>.AddListener("DanceGroupSignRes", SignCardRes);
            Messenger<EADType>.AddListener("Str_ActivityADRes", ADRewardRes);
        }
        
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_DanceGroup_SignRes>.RemoveListener("DanceGroupSignRes",  SignCardRes);
            Messenger<EADType>.RemoveListener("Str_ActivityADRes",  ADRewardRes);
        }
        

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Views are hidden here; the next ShowUI destroys them and adds a fresh set.
            for (int i = 0; i < listRewardItem.Count; i++)
            {
                listRewardItem[i].Hide();
            }
        }


        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
            UIEventListener.Get(signCardBtn.cachedGameObject).onClick = ClickSignBtn;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            CurrItemDataList = CSingleton<ClientDanceRegiment>.Singleton.GetDanceGroupCardData();
            
            UICoroutine.uiCoroutine.StartCoroutine(ShowUI());

        }

        IEnumerator ShowUI()
        {
            for (int i = 0; i < listRewardItem.Count; i++)
            {
                NGUITools.Destroy(listRewardItem[i].gameObject);
            }
            listRewardItem.Clear();
            for (int i = 0; i < CurrItemDataList.Count; i++)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, GoodsItemCtrl.prefab);
                GoodsItemCtrl ctrl = go.GetComponent<GoodsItemCtrl>();
                ctrl.Show(CurrItemDataList[i]);
                
                listRewardItem.Add(ctrl);
            }

            // Reposition lays out the newly added children; the one-frame yield after it puts the
            // button refresh on the next frame.
            grid.Reposition();
            yield return null;
            //刷新按钮状态
            RefreshBtnStatus();


        }



        void RefreshBtnStatus()
        {
            // White marks the button as usable and black as not signable; ClickSignBtn checks the
            // same CanSign flag, so the color and the click behavior agree.
            Color c = CSingleton<ClientDanceRegiment>.Singleton.CanSign ? Color.white : Color.black;
            signCardBtn.color = c;
        }

        void ClickSignBtn(GameObject go)
        {
            //判断卡有没有被领取过
            if (!CSingleton<ClientDanceRegiment>.Singleton.CanSign)
            {
                return;
            }

            // The wait indicator shown next is cleared by SignCardRes whatever the result code.
            CSingleton<ClientDanceRegiment>.Singleton.SengMsgDanceGroupSign();
            UIMessageMgr.ShowMsgWait(true);
        }

        void ClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
        
        void SignCardRes(GameMsg_S2C_DanceGroup_SignRes msg)
        {
            if (msg != null)
            {
                if (msg.m_nMsgCode == 0)
                {
                    RefreshReward();
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                }
            }

            UIMessageMgr.ShowMsgWait(false);
        }

        /// <summary>
        /// Only the dance-sign ad type reacts; other ad results broadcast on the same event are
        /// ignored here.
        /// </summary>
        void ADRewardRes(EADType eADType)
        {
            if (eADType == EADType.EADType_DanceSign)
            {
                RefreshReward();
            }
        }

        /// <summary>
        /// Turns each item into a reward element with its count, item ID and maturity timestamp, in
        /// list order, and opens the reward window with them. The local list has the same name as
        /// the field, so the item views in the grid are not touched.
        /// </summary>
        private void RefreshReward()
        {
            var listRewardItem = new List<RewardItemElem>();
            for (int i = 0; i < CurrItemDataList.Count; i++)
            {
                RewardItemElem elem = new RewardItemElem();
                
                elem.m_nCount = CurrItemDataList[i].Count;
                elem.m_nItemID = CurrItemDataList[i].ItemID;
                elem.m_nMatune = CurrItemDataList[i].MatureTimestamp;
                
                listRewardItem.Add(elem);
            }
            UIManager.ShowUISync(UIFlag.ui_item_reward,UIFlag.ui_checkin,listRewardItem);
            RefreshBtnStatus();
        }
    }
}
