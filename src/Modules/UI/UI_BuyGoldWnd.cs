using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The window offering more of a currency the player lacks (ui_world/ui_buy_gold); its data is
    /// the MallCurrencyType, as an int, whose icon it shows.
    /// </summary>
    public class UI_BuyGoldWnd : UIWndBase
    {
        public enum CurrencyType
        {
            Gold = MallCurrencyType.MallCurrencyType_Gold,
        }

        [SerializeField] private GameObject btnClose;
        [SerializeField] private UISprite sprCurrency;

        public static void Create(CurrencyType type)
        {
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_buy_gold, UIFlag.none, false, (int)type);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_buy_gold;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            sprCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName((MallCurrencyType)(int)wndData.ExData);
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
