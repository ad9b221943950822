/*
 * Runs the love tree window, where the player spends love tree coins to water the tree once or ten
 * times. It can also preview the reward drop list and switch the watering animation on or off.
 * Showing the window hides the previous window and the world UI, then starts loading the tree
 * model. Hiding it or going back brings those views back. Watering checks the coin count locally
 * and either offers a quick purchase of the shortfall or sends the request. The response,
 * delivered through Messenger, plays the tree animation when enabled and then opens the reward
 * window with the returned items.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_LoveTreeWnd : UIWndBase
    {
        [SerializeField] GameObject m_btnBack;
        [SerializeField] UITexture m_txBG;
        [SerializeField] GameObject m_btnOne;
        [SerializeField] GameObject m_btnTen;
        [SerializeField] GameObject m_rewardBtn;
        [SerializeField] GameObject m_animBtn;
        [SerializeField] UISprite m_AnimSelectBtn;
        [SerializeField] GameObject m_Panel;

        List<RewardItemElem> m_ListRewards;
		/// <summary>
		/// Id of the cell last picked in OnClickCell. A click on the same cell again is ignored.
		/// </summary>
		uint m_SelectedID;
		/// <summary>The background texture that OnHideWnd takes off m_txBG, put back by OnShowWnd.</summary>
		Texture m_texBG;
        /// <summary>
        /// Static, so the animation choice lasts across window instances for the whole run.
        /// </summary>
        static bool isShowAnim = true;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_lovetree;
        }

        public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			UIEventListener.Get(m_btnBack).onClick = OnClickGoBack;
            UIEventListener.Get(m_btnOne).onClick = OnClickBtnOne;
            UIEventListener.Get(m_btnTen).onClick = OnClickBtnTen;
		    UIEventListener.Get(m_rewardBtn).onClick = OnClickShowReward;
		    UIEventListener.Get(m_animBtn).onClick = OnClickShowAnim;

			// Each anchor is registered with the safe-area helper on the named side, so these
			// child paths must exist under the window.
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency_Sprite/Panel_20/Anchor_TL"), ESafeArea.Left);
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency_Sprite/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>{ "CurrencyRoot/Sprite_TopCurrencyBG" });
			SafeArea.AddComponent(transform.Find("Panel_15/Main/AnimSprite"), ESafeArea.Right, null, true, ESafeAreaOffset.ThirdFourth);
			SafeArea.AddComponent(transform.Find("Panel_15/Main/ButtomRight"), ESafeArea.Right, null, false);
		}

		public override void RegisterMessage()
		{
			base.RegisterMessage();
            // Paired with RemoveMessage. The delegate types must match those used there, or
            // removal fails.
            Messenger<uint, List<RewardItemElem>>.AddListener(ClientCouple.str_LoveTreeReawrdRes, OnWateringCallback);
		    Messenger<EADType>.AddListener("Str_ActivityADRes", ActivityADRes);
        }

		public override void RemoveMessage()
		{
			base.RemoveMessage();
            Messenger<uint, List<RewardItemElem>>.RemoveListener(ClientCouple.str_LoveTreeReawrdRes, OnWateringCallback);
		    Messenger<EADType>.RemoveListener("Str_ActivityADRes", ActivityADRes);
        }

		public override void OnShowWnd(UIWndData wndData)
		{
            base.OnShowWnd(wndData);

			// The previous window is hidden while this one is open and shown again in OnHideWnd
			// (unless it was closed meanwhile), so the two calls must stay paired.
			UIManager.GetUIWnd(PreUIID).gameObject.SetActive(false);

            // A grey point means the animation is on, and the selected point means it is skipped.
            if (isShowAnim)
		    {
		        m_AnimSelectBtn.spriteName = "point_grey";
            }
            else
            {
                m_AnimSelectBtn.spriteName = "point_selected";
            }

			// Null on the first show. After a hide it holds the texture that OnHideWnd took off.
			if (m_texBG != null)
			{
				m_txBG.mainTexture = m_texBG;
			}
			SetActiveByRoot(true);
			// The coroutine only starts the model load and polls IsLoadFinished once per frame
			// until it is done.
			StartCoroutine(InitData());
			// The world map is switched back on only in OnClickGoBack's no-room branch, not in
			// OnHideWnd.
			AppInterface.GUIModule.WorldMapCtrl.SetActive(false);
			UIWndBase worldWnd = UIManager.GetUIWnd(UIFlag.ui_world);
			if (worldWnd != null)
			{
				worldWnd.SetActiveByRoot(false);
			}
		}

		IEnumerator InitData()
		{
			AppInterface.GUIModule.loveTreeCtrl.LoadModel();
			while (!AppInterface.GUIModule.loveTreeCtrl.IsLoadFinished)
			{
				yield return null;
			}
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();

			// Takes the background texture off so nothing draws it while the window is hidden;
			// OnShowWnd puts it back.
			m_texBG = m_txBG.mainTexture;
			m_txBG.mainTexture = null;
			UIWndBase preWnd = UIManager.GetUIWnd(PreUIID);
			// The previous window is reactivated only if it still counts as showing, so one closed
			// meanwhile stays hidden.
			if (preWnd.IsShowing)
			{
				preWnd.gameObject.SetActive(true);
			}
			UIWndBase worldWnd = UIManager.GetUIWnd(UIFlag.ui_world);
			if (worldWnd != null)
			{
				worldWnd.SetActiveByRoot(true);
			}
		}
			
		void OnDestroy()
		{
            // Tears down the love tree held by the GUI module together with this window.
            AppInterface.GUIModule.DestroyLoveTree();
        }

		void RefreshCellSelectedState()
		{
			Config_t_wish_pool.Singleton.GetConfig(m_SelectedID);
		}
			
		void OnClickCell(GameObject go)
		{
			// Only a click on a different cell changes the selection.
			UI_Cell_ThemeItem cell = go.GetComponent<UI_Cell_ThemeItem>();
			if (cell != null && cell.m_ID != m_SelectedID)
			{
				m_SelectedID = cell.m_ID;
				RefreshCellSelectedState();
			}
		}
			
		void OnClickShowReward(GameObject go)
        {
            List<ClientData.ClientItemData> listShow = new List<ClientData.ClientItemData>();
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            Item_t_drop drop = Config_t_drop.Singleton.GetConfig(CSingleton<ClientCouple>.Singleton.GetLoveTreeRewardDropId());
            // Keeps the first entry per ItemID. For example, drop entries A×2, B×1, A×5 preview as
            // A×2 and B×1.
            for (int i = 0; i < drop.m_DropData.Count; i++)
            {
                if (!dic.ContainsKey(drop.m_DropData[i].ItemID))
                {
                    dic.Add(drop.m_DropData[i].ItemID, 1);
                    listShow.Add(ClientItemData.CreateItem(drop.m_DropData[i].ItemID, (uint)drop.m_DropData[i].ItemCount));
                }
            }
            UI_ItemRewardPreviewWnd.Create(listShow.ToArray());
		}
			
        void OnClickGoBack(GameObject go)
		{
			// Inside a room, the room window is restored and the task window reopened if it was
			// the previous one. Otherwise the matching previous window is reopened and the world
			// map restored. Either way this window is hidden afterwards.
			UIWndBase wnd = CommonFunJump.Singleton.GetCurrentRoomUIWnd();
			if (wnd != null)
			{
                wnd.SetActiveByRoot(true);
                if (PreUIID == UIFlag.ui_task)
                {
                    UIManager.ShowUISync(UIFlag.ui_task);
                }
			}
            else
            {
                if (PreUIID == UIFlag.ui_task)
                {
                    UIManager.ShowUISync(UIFlag.ui_task, UIFlag.ui_task, UIID, true);
                }
                else if (PreUIID == UIFlag.ui_guide_growth)
                {
                    UIManager.ShowUISync(UIFlag.ui_guide_growth);
                }
                else if (PreUIID == UIFlag.ui_newflash)
                {
                    UIManager.ShowUISync(UIFlag.ui_newflash);
                }
                AppInterface.GUIModule.WorldMapCtrl.SetActive(true);
            }
			UIManager.HideUIWnd(UIID);
		}

		void OnClickSelectExchange(GameObject go)
		{
            UIManager.ShowUISync(UIFlag.ui_wishingwell, UIFlag.ui_star_exchange, UIID, false);
			CachedGameObject.SetActive(false);
		}

		void OnClickBtnOne(GameObject go)
		{
            // The argument is both the number of waterings and the coin price.
            Watering(1);
		}

		void OnClickBtnTen(GameObject go)
		{
			Watering(10);
		}
        
		void Watering(uint totalPrice)
        {
            // m_Panel stays on until a reward or an error is shown or the shortfall dialog is
            // dismissed either way.
            m_Panel.SetActive(true);
            // For example, with 3 coins the ten-times button leaves a shortfall of 7. That is
            // offered as a quick-buy count of 7 coin items.
            uint myCoinCount = CSingleton<ClientCouple>.Singleton.LoveTreeCoinCount;
            string name;
            Config_t_consume.eConsumeItemType type = Config_t_consume.eConsumeItemType.LoveTreeCoin;
            uint itemId = Config_t_consume.Singleton.GetConsumeItemID(type);
            if (myCoinCount < totalPrice)
            {
                Item_t_item itemE = Config_t_item.Singleton.GetConfig(itemId);
                // Without an item config there is no name for the prompt, so the panel is cleared
                // and an error tip is shown instead.
                if (itemE == null)
                {
                    m_Panel.SetActive(false);
                    UIMessageMgr.ShowMessageTips(Localization.Get("ItemError_34"));
                    return;
                }

                name = itemE.f_Name;
                // Both the OK and Cancel callbacks turn the panel off. OK also opens quick buy for
                // only the missing amount.
                UIMessageMgr.ShowMessageBoxOKCancel(string.Format(Localization.Get("CoinDontEnough"), name), delegate
                {
                    UI_QuickBuyWnd.QuickBuyExData exData = new UI_QuickBuyWnd.QuickBuyExData();
                    exData.buyID = itemId;
                    exData.buyCount = totalPrice - myCoinCount;
                    UIManager.ShowUISync(UIFlag.ui_quick_buy, exData);
                    m_Panel.SetActive(false);
                }, delegate {
                    m_Panel.SetActive(false);
                }, null);
                return;
            }

			// No coins are deducted locally. The result comes back through OnWateringCallback.
			CSingleton<ClientCouple>.Singleton.SendMsgWatering(totalPrice);
		}

        private void OnWateringCallback(uint code, List<RewardItemElem> listItem)
		{
			// Clears the wait indicator before handling the code, on both success and failure.
			UIMessageMgr.ShowMsgWait(false);
			// A nonzero code is used directly as the localization key for the error text.
			if (code != 0)
			{
				m_Panel.SetActive(false);
				UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(code.ToString()));
				return;
			}

            // Stored because ShowRewardWnd may run later as the animation's completion callback.
            m_ListRewards = listItem;
		    if (isShowAnim)
		    {
		        AppInterface.GUIModule.loveTreeCtrl.ShowAnim(ShowRewardWnd);
		    }
            else
            {
                ShowRewardWnd();
            }
		    // Broadcast right away, so the coin display refreshes before the animation ends.
		    Messenger.Broadcast("OnRefreshLoveTreeCoin");
		}

        void ShowRewardWnd()
        {
            // The panel held since Watering is released only once the reward window is about to
            // open.
            m_Panel.SetActive(false);
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIID, m_ListRewards);
        }

		void OnItemRewardWndClose()
		{
		}

	    void OnClickShowAnim(GameObject go)
	    {
	        // Flips the static flag and the sprite together so the indicator matches what the next
	        // watering will do.
	        if (isShowAnim)
	        {
	            isShowAnim = false;
	            m_AnimSelectBtn.spriteName = "point_selected";
	        }
            else
            {
                isShowAnim = true;
                m_AnimSelectBtn.spriteName = "point_grey";
            }
	    }

        /// <summary>
        /// A love tree ad's reward response triggers a one-coin watering, with the same coin check
        /// as the button.
        /// </summary>
        void ActivityADRes(EADType type)
        {
            // Ad rewards of other types are meant for other listeners and are ignored here.
            if (type != EADType.EADType_LoveTree)
            {
                return;
            }
            Watering(1);
        }
    }
}
