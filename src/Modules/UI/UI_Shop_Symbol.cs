/*
 * Purchase dialog for one chat sticker, passed in as an Item_t_sticker through the window data.
 * OnShowWnd fills the labels and reads f_Price as two comma-separated parts: the first picks the
 * currency sprite and MallCurrencyType, the second gives the shown and stored price. OnClickBuy
 * checks the player's balance in that currency. If the balance is enough it hides the dialog and
 * sends the buy and sticker-list requests through ClientChat. Otherwise it reopens the world,
 * sticker mall and chat windows.
 */
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_Shop_Symbol : UIWndBase
    {
        [SerializeField]
        private UITextureEx m_TexBg;//背景

        [SerializeField]
        private UISprite m_SpriteIcon;//表情图标

        [SerializeField]
        private UILabel m_LableName;//表情名字
        [SerializeField]
        private UILabel m_LableDescribe;//表情描述
        [SerializeField]
        private UILabel m_LablePrice;//表情价格
        [SerializeField]
        private GameObject m_BtnClose;

        [SerializeField]
        private GameObject m_BtnCancel;//取消按钮
        [SerializeField]
        private GameObject m_BtnBuy;//购买按钮

        [SerializeField]
        private UISprite m_SpriteCurrencyIcon;
        [SerializeField]
        private UISprite[] m_SpriteCurrencyType;
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;

        /// <summary>
        /// These three fields are set in OnShowWnd and read by OnClickBuy, so a buy click relies on
        /// a prior show.
        /// </summary>
        uint price;
        MallCurrencyType currencyType;
        Item_t_sticker symbolGood;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_shopping_symbol;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            symbolGood = wndData.ExData as Item_t_sticker;
            m_TexBg.SetMainTexture("CommonTex/", "panel_bg_new_big", true, false, false);
            m_LableName.text = symbolGood.f_Name;
            m_LableDescribe.text = symbolGood.f_Desc;
            // For example, "2,50" shows 50, uses m_SpriteCurrencyType[1], maps to Pt and stores a
            // price of 50. A string without a comma throws here.
            m_LablePrice.text = symbolGood.f_Price.Split(',')[1];
            // The icon sprite is named after the group ID with "_1" appended, so group 7 uses
            // "7_1".
            m_SpriteIcon.spriteName = symbolGood.f_GroupID.ToString() + "_1";
            // The currency code is 1-based, so code 1 uses element 0. The array needs an entry for
            // every code that appears.
            m_SpriteCurrencyIcon.spriteName = m_SpriteCurrencyType[int.Parse(symbolGood.f_Price.Split(',')[0]) - 1].spriteName;
            currencyType = GetCurrencyType(symbolGood.f_Price.Split(',')[0]);
            price = (uint)int.Parse(symbolGood.f_Price.Split(',')[1]);
        }

        private MallCurrencyType GetCurrencyType(string type)
        {
            // Any code other than "1" or "2" is treated as Gem.
            if (type == "1")
                return MallCurrencyType.MallCurrencyType_Gold;
            else if (type == "2")
                return MallCurrencyType.MallCurrencyType_Pt;
            else
                return MallCurrencyType.MallCurrencyType_Gem;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
            UIEventListener.Get(m_BtnBuy).onClick = OnClickBuy;
            UIEventListener.Get(m_BtnCancel).onClick = OnClickCancel;
        }

        void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
        }

        private void OnClickCancel(GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
        }

        private void OnClickBuy(GameObject go)
        {
            if (currencyType == MallCurrencyType.MallCurrencyType_Gem && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                MallCurrencyType.MallCurrencyType_Gem, price, false))
            {
                MallBuyGoods(symbolGood.f_GroupID);
                return;
            }
            else if (currencyType == MallCurrencyType.MallCurrencyType_Pt && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                MallCurrencyType.MallCurrencyType_Pt, price, false))
            {
                MallBuyGoods(symbolGood.f_GroupID);
                return;
            }
            else if (currencyType == MallCurrencyType.MallCurrencyType_Gold && CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(
                MallCurrencyType.MallCurrencyType_Gold, price, false))
            {
                MallBuyGoods(symbolGood.f_GroupID);
                return;
            }
            else
            {
                Debug.Log("购买失败");
            }
            // This is reached only when no branch above bought the sticker.
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_symbol_mall, UIFlag.ui_chat, false, UIFlag.none, this.UIID);
            return;
        }
        public void MallBuyGoods(uint groupId)
        {
            // The wait indicator is shown before the requests go out and stays up after this
            // dialog is hidden.
            UIMessageMgr.ShowMsgWait(true, "");
            UIManager.HideUIWnd(this.UIID);
            CSingleton<ClientChat>.Singleton.MallBuyGoods(groupId);
            // The owned-sticker list is requested right after the buy request.
            CSingleton<ClientChat>.Singleton.GetSymbol();
        }
    }
}
