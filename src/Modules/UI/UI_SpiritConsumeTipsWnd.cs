using System;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Asks whether a spirit game's price, when the player lacks the game's currency, is to be
    /// made up from gift vouchers. A player who ticks "don't ask again" is not asked again this
    /// session: CreateWnd then opens nothing and returns false, and the caller goes on as if OK.
    /// </summary>
    public class UI_SpiritConsumeTipsWnd : UI_PopupWnd
    {
        private static bool s_NoTips;
        private static Action s_OnOk;
        private static Action s_OnCancel;

        [SerializeField]
        private UILabel m_LabelTips;
        [SerializeField]
        private UICheckBox m_CheckNoTips;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_consume_tips;
        }

        public static bool CreateWnd(Action onOk, Action onCancel, uint price)
        {
            if (s_NoTips)
            {
                return false;
            }
            s_OnOk = onOk;
            s_OnCancel = onCancel;
            UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_consume_tips, UIFlag.none, false, price);
            return true;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_LabelTips.text = string.Format(Localization.Get("货币不足，是否使用礼券补足{0}？"), (uint)wndData.ExData);
            m_CheckNoTips.Set(false, false);
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            s_NoTips = m_CheckNoTips.value;
            CloseWnd();
            Run(s_OnOk);
        }

        protected override void OnClickCannel(GameObject go)
        {
            CloseWnd();
            Run(s_OnCancel);
        }

        protected override void OnClickBtnTopClose(GameObject go)
        {
            OnClickCannel(go);
        }

        private static void Run(Action callback)
        {
            s_OnOk = null;
            s_OnCancel = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
