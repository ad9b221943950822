using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The confirmation of a gift that the player does not hold (ui_personal_info_to_no_item,
    /// opened by the gift picker): its OK buys the gift's goods in the mall for the receiver
    /// (Mall_Send) and tells the picker's callback of the success.
    /// </summary>
    public class UI_PersonalInfoToNoItemWnd : UI_GiftConfirmWnd
    {
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_personal_info_to_no_item;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener(ClientMall.Str_OnMallSendResHandle, OnMallSendRes);
        }

        public override void RemoveMessage()
        {
            Messenger.RemoveListener(ClientMall.Str_OnMallSendResHandle, OnMallSendRes);
            base.RemoveMessage();
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            // One gift, lasting where the goods has a lasting price, else at its first time limit.
            ClientGoodsData goods = CSingleton<ClientMall>.Singleton.GetGoodsByID(m_Content.Present.f_ItemID);
            if (goods != null && ShoppingCartData.Singleton.SetSendData(goods, ePriceType.ePriceType_Permanent))
                CSingleton<ClientMall>.Singleton.MallSendGoods(m_Content.ReceiverId, OpenShoppingCartType.Send);
        }

        private void OnMallSendRes()
        {
            if (m_Content.Callback != null)
                m_Content.Callback(0);
            CloseWnd();
        }
    }
}
