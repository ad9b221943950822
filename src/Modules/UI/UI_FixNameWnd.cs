/*
 * Rename dialog shown over the personal-info window: it shows the current name, takes a new one,
 * and lets the player pay either the configured currency price or with a rename card. OnShowWnd
 * reads the price from the sundry table and lays out the cost, and for blue-diamond prices it
 * caches whether the player can pay. ClickConfirm validates the name, then sends the change
 * request through ClientPlayer. A listener added in OnShowWnd and removed in OnHideWnd waits for
 * the rename result, refreshes the personal-info window and closes this one, while the two toggles
 * keep isUseCard in step with the chosen payment method.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient.Proto;
using UnityEngine;
using Common.Utils;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    internal sealed class UI_FixNameWnd : UIWndBase
    {
        [SerializeField]
        UITextureEx m_bg;
        [SerializeField]
        private GameObject m_CloseBtn;
        [SerializeField]
        private GameObject m_CancelBtn;
        [SerializeField]
        private GameObject m_ConfirmBtn;
        [SerializeField]
        private UIInput m_OldNickName;
        [SerializeField]
        private UIInput m_NewNickName;
        [SerializeField]
        private UILabel m_CostDiaLabel;
        [SerializeField]
        private UISprite m_spCurrency;
		[SerializeField]
		private UILabel m_gemLabel;
		[SerializeField]
		private UISprite m_gemSprite;
        [SerializeField]
        private UIToggle toggleCurrency;
        [SerializeField]
        private UIToggle toggleCard;

        /// <summary>
        /// The bool passed here arrives as wndData.ExData in OnShowWnd and preselects the
        /// rename-card toggle.
        /// </summary>
        public static void CreateUI(bool isUseCard)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_fix_name, UIFlag.none, false, isUseCard, UIFlag.none);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UI.UIFlag.ui_fix_name;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_bg.SetMainTexture("CommonTex/", "panel_bg_new");
            UIEventListener.Get(m_CloseBtn).onClick = ClickClose;
            UIEventListener.Get(m_CancelBtn).onClick = ClickClose;
            UIEventListener.Get(m_ConfirmBtn).onClick = ClickConfirm;
            // Name edits are cut to the nickname limit as the player types.
            EventDelegate.Add(m_NewNickName.onChange, OnNameChange);
            EventDelegate.Add(toggleCurrency.onChange, OnUsedCurrency);
            EventDelegate.Add(toggleCard.onChange, OnUsedCard);
        }

        void OnNameChange()
        {
            m_NewNickName.value = Common.CommonFunc.GetStringByLength(m_NewNickName.value, ClientData.ClientPlayer.NickNameLengthLimit);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            string sourceName = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleName;
            m_OldNickName.value = sourceName;

            // Setting a toggle fires its onChange handler, which sets isUseCard, so the payment
            // mode is chosen here rather than assigned directly.
            if (wndData.ExData != null && (bool)wndData.ExData)
            {
                toggleCard.Set(true);
            }
            else
            {
                toggleCurrency.Set(true);
            }
            
            // f_Value must be numeric text, because it is parsed with uint.Parse below and again
            // in ClickConfirm.
            Item_t_sundry sundryConfig = CommonFunc.GetSundryConfigByType(SundryType.ChangeNickNamePrice);
            if (sundryConfig != null && sundryConfig.f_Value != null)
            {
                m_CostDiaLabel.text = sundryConfig.f_Value.ToString();
                m_spCurrency.spriteName = CommonClass.GetCurrencySpriteName((MallCurrencyType)sundryConfig.f_CurrencyType);
                // A blue-diamond price can be covered by two balances; CheckPtAndGemIsEnough
                // reports how much comes from each, as gold and gem.
                if(sundryConfig.f_CurrencyType== (int)MallCurrencyType.BlueDia)
                {
                    // Reset on each show so an earlier result is not reused; ClickConfirm reads
                    // this flag instead of checking again.
                    isCurrencyEnough = false;
                    uint gold;
                    uint gem;
                    if (CSingleton<ClientPlayer>.Singleton.CheckPtAndGemIsEnough(uint.Parse(sundryConfig.f_Value), out gold, out gem))
                    {
                        isCurrencyEnough = true;
                        // With no gem share, only the currency row shows, at y 0. With a gem
                        // share, the gem row shows its amount and the currency row moves down to y
                        // -36, or is hidden when the gold share is zero. For example, a price of
                        // 100 split as gold 60 and gem 40 shows 40 on the gem row and 60 on the
                        // currency row.
                        if(gem==0)
                        {
                            m_gemSprite.cachedGameObject.SetActive(false);
                            m_spCurrency.cachedGameObject.SetActive(true);
                            m_spCurrency.cachedTransform.localPosition = new Vector3(105,0,0);
                        }
                        else
                        {
                            m_gemLabel.text = gem.ToString();
                            m_gemSprite.cachedGameObject.SetActive(true);
                            m_spCurrency.cachedTransform.localPosition = new Vector3(105, -36, 0);
                            if (gold == 0)
                            {
                                m_spCurrency.cachedGameObject.SetActive(false);
                            }
                            else
                            {
                                m_spCurrency.cachedGameObject.SetActive(true);
                                m_CostDiaLabel.text = gold.ToString();
                            }
                        }        
                    }
                    else
                    {
                        // When funds are short, the full price stays on the currency row.
                        m_gemSprite.cachedGameObject.SetActive(false);
                        m_spCurrency.cachedGameObject.SetActive(true);
                        m_spCurrency.cachedTransform.localPosition = new Vector3(105, 0, 0);
                    }
                }
                else
                {
					// Other currency types show the price on the gem label, with the currency row
					// hidden.
					m_spCurrency.cachedGameObject.SetActive(false);
					m_gemSprite.cachedGameObject.SetActive(true);
                    m_gemLabel.text = sundryConfig.f_Value.ToString();
                }
            }
            // Paired with the removal in OnHideWnd, so a shown window holds one listener.
            Messenger.AddListener("ChangeNickNameResHandle", ChangeRoleNameResHandle);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            Messenger.RemoveListener("ChangeNickNameResHandle", ChangeRoleNameResHandle);
            // Clears the typed name so the next opening starts empty.
            m_NewNickName.value = "";
        }

        private void ClickClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// Receives the matched words from the filter so they can be quoted in the tip.
        /// </summary>
        string SensitiveWords = "";

        /// <summary>
        /// Checks run in order (blank after trimming, sensitive words, then length), and the first
        /// failure shows a tip and stops.
        /// </summary>
        private void ClickConfirm(GameObject go)
        {
            string curName = m_NewNickName.value;
            if (string.IsNullOrEmpty(curName.Trim()))
            {
                UIMessageMgr.ShowMessageTipsById("输入不能为空。");
                return;
            }


            //敏感词
            if (FilterSensitiveWords.IsContainSensitiveWords(ref curName, out SensitiveWords))
            {
                // The filter takes the name by ref, so the later length check and the request use
                // the text it hands back.
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), SensitiveWords));
                return;
            }

            if (curName.Length > ClientPlayer.NickNameLengthLimit)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("昵称过长"));
                return;
            }

            if (!isUseCard)     //花费货币改名
            {
                Item_t_sundry sundryConfig = CommonFunc.GetSundryConfigByType(SundryType.ChangeNickNamePrice);
                if (sundryConfig != null)
                {
					// Blue-diamond prices rely on the isCurrencyEnough result cached by OnShowWnd,
					// and the return keeps them off the generic path below.
					if(sundryConfig.f_CurrencyType== (int)MallCurrencyType.BlueDia)
                    {
                        if(isCurrencyEnough)
                        {
                            CSingleton<ClientPlayer>.Singleton.SendMsgChangeNickName(curName, false);
                        }
                        else
                        {
							UIMessageMgr.ShowMessageTipsById("MallReturn_5");
						}
                        return;
                    }
                    // For other currencies, ClientPlayer checks the balance, and the request is
                    // sent only when that call returns true.
                    if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy((MallCurrencyType )sundryConfig.f_CurrencyType, uint.Parse(sundryConfig.f_Value)))
                    {
                        CSingleton<ClientPlayer>.Singleton.SendMsgChangeNickName(curName,false);
                    }
                }
                else
                {
                    Debug.LogError("Cant find the sundry config,please check the config table!!!");
                }
            }
            else   //改名卡改名
            {
                // Card mode needs at least one rename card in the inventory, found through the
                // consume table's CardForRename entry.
                uint id = Config_t_consume.Singleton.GetConfig((uint)Config_t_consume.eConsumeItemType.CardForRename).f_ItemID;
                if(CSingleton<ClientItem>.Singleton.GetItemAllCount(id)<1)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("您当前没有改名卡，可选择其他方式进行改名。改名不成功。"));
                    return;
                }
                CSingleton<ClientPlayer>.Singleton.SendMsgChangeNickName(curName, true);
            }
         
        }

        /// <summary>
        /// Runs on the rename result message: refreshes the name on the personal-info window if it
        /// is open, then closes this dialog.
        /// </summary>
        private void ChangeRoleNameResHandle()
        {
            UI_PersonalInfoNewWnd wnd = UIManager.GetUIWnd (UIFlag.ui_personal_info_new) as UI_PersonalInfoNewWnd;
			if(null != wnd)
            {
                wnd.RefreshName();
            }

            UIManager.HideUIWnd(UIID);
        }
        /// <summary>
        /// Written only for blue-diamond prices in OnShowWnd.
        /// </summary>
        private bool isCurrencyEnough;
        private bool isUseCard;//是否使用改名卡
        /// <summary>
        /// Both toggle handlers act only when their toggle turns on, so a toggle turning off does
        /// not undo the other's choice.
        /// </summary>
        void OnUsedCurrency()
        {
            if (toggleCurrency.value)
                isUseCard = false;
        }
        void OnUsedCard()
        {
            if (toggleCard.value)
                isUseCard = true;
        }
    }
}
