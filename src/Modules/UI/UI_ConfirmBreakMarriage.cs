/*
 * Asks the player to retype a random four-character code before a divorce. Each show draws a new
 * code, clears the input and reads the divorce price and currency from system config entry 100. A
 * correct entry closes the window, and the divorce request is sent only if the player's currency
 * check passes.
 */
namespace Modules.UI
{
    using ClientData;
    using UnityEngine;
    using UnityGMClient.Network.Utility;
    
    public class UI_ConfirmBreakMarriage : UI_VagueBackgroundWnd
    {
        [SerializeField] private UILabel m_labelCode;
        [SerializeField] private UIInput m_input;
        [SerializeField] private UILabel m_identifyCode;
        [SerializeField] private GameObject m_button;
        [SerializeField] private UILabel lblPrices;
        [SerializeField] private UISprite spCurrency;
        
        private string m_code;
        
        private uint breakPrices;
        private MallCurrencyType breakType = MallCurrencyType.MallCurrencyType_Gem;

        private UI_ConfirmBreakUpWnd.IHandler m_handler;
        
        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_confirm_break_marriage; }
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            UIEventListener.Get(m_button).onClick = ClickConfirm;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            m_handler = wndData.ExData as UI_ConfirmBreakUpWnd.IHandler;
            base.OnShowWnd(wndData);
            
            ResetValidateCode();
            m_input.value = "";
            
            // Entry 100 holds "currency|price". For example, "3|500" gives currency type 3 and
            // price 500, and the label shows "500". Parsing throws if the value has fewer than two
            // fields or non-numeric parts.
            var breakPriceConfig = Config_t_system_config.Singleton.GetConfig(100);
            var breakPriceStr = breakPriceConfig.f_value.Split('|');
            breakPrices = uint.Parse(breakPriceStr[1]);
            breakType = (MallCurrencyType)(byte)int.Parse(breakPriceStr[0]);
            spCurrency.spriteName = CommonClass.GetCurrencySpriteName(breakType);
            spCurrency.MakePixelPerfect();
            lblPrices.text = breakPriceStr[1];
        }

        private void ResetValidateCode()
        {
            m_code = UI_ConfirmBreakUpWnd.GenerateValidateCode(4);
            m_labelCode.text = m_code;
        }
        private void ClickConfirm(GameObject go)
        {
            // The comparison ignores case, so "ab3c" matches "AB3C". A wrong entry shows a tip and
            // draws a fresh code.
            if (m_input.value.ToLowerInvariant() != m_code.ToLowerInvariant())
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("验证码不正确"));
                ResetValidateCode();
                return;
            }
            
            // The window closes before the currency check, so it is gone whether or not the
            // request goes out.
            OnClickClose(null);
            //  离婚需要购钻
            if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(breakType, breakPrices, false))
            {
                CSingleton<ClientCouple>.Singleton.SendMsgApplyForDivorce();
            }
        }
    }
}
