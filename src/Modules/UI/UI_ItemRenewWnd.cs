/*
 * Shows a renewal window for one bag item. The item arrives through the window data when the
 * window is shown. Awake wires the close, pay and popup buttons once and fills the three localized
 * duration labels. While the window is registered it listens for the "MallRenewResHandle" result
 * message. Pay passes m_CurPrice to the player's gem currency check.
 */
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using Logic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_ItemRenewWnd : UIWndBase
    {
        #region 序列化值

        [SerializeField]
        UILabel m_LabelName;

        [SerializeField]
        UILabel m_LabelPrice;

        [SerializeField]
        UILabel m_LblChoose;

        [SerializeField]
        GameObject m_BtnPopup;

        [SerializeField]
        UI_PopupList_Renew m_PopupList;

        [SerializeField]
        GameObject m_BtnClose;

        [SerializeField]
        GameObject m_BtnPay;

        #endregion

        #region 数据

        private ClientItemData m_RenewItem;

        private ClientGoodsData m_GoodsData;
        /// <summary>
        /// Filled once in InitWndOnAwake in a fixed order: forever, 30 days, 7 days. An index into
        /// this list follows that order.
        /// </summary>
        List<string> strTimeliness = new List<string>();
        /// <summary>
        /// Gem amount that OnClickBtnPay passes to CheckCurrencyEnoughAndTurnBuy.
        /// </summary>
        private uint m_CurPrice; //当前价格
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_item_renew;
        }

        #endregion

        #region 初始化

        /// <summary>
        /// 初始化界面
        /// </summary>
        public override void InitWndOnAwake()
        {

            base.InitWndOnAwake();



            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnPay).onClick = OnClickBtnPay;
            UIEventListener.Get(m_BtnPopup).onClick = OnClickOpenPopupList;
            // The popup reports its change as an int index.
            m_PopupList.onPopupListChange = OnPopupListChange;
            strTimeliness.Add(Localization.Get("ItemBag_Forever"));
            strTimeliness.Add(Localization.Get("Goods_30Day"));
            strTimeliness.Add(Localization.Get("Goods_7Day"));
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // RemoveMessage must remove this with the same name, the same <byte, string> signature
            // and the same handler, or the subscription stays in place.
            Messenger<byte, string>.AddListener("MallRenewResHandle", OnMallRenewResHandle);
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<byte, string>.RemoveListener("MallRenewResHandle", OnMallRenewResHandle);
        }
        #endregion

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData must be a ClientItemData or null, or the cast throws InvalidCastException; a
            // null wndData throws before the cast.
            m_RenewItem = (ClientItemData)wndData.ExData;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
           
            // Both references are cleared on hide so that the next show cannot read the previous
            // item or goods.
            m_RenewItem = null;
            m_GoodsData = null;
        }
        #region 业务方法
        private void OnPopupListChange(int num)
        {
        }

        private void OnClickOpenPopupList(GameObject go)
        {
        }
        void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
        void OnClickBtnPay(GameObject go)
        {
            ClientPlayer pClientPlayer = CSingleton<ClientPlayer>.Singleton;
            pClientPlayer.CheckCurrencyEnoughAndTurnBuy(MallCurrencyType.MallCurrencyType_Gem, m_CurPrice, false);
        }
        #endregion

        void OnMallRenewResHandle(byte res, string resStr)
        {
        }



    }
}
