using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The blind box purchase's confirmation: the boxes chosen and the price to pay; yes buys
    /// them, and once bought their slots show as bought and the choice is emptied.
    /// </summary>
    public class UI_BlindBoxBuyCtrl : MonoBehaviour
    {
        [SerializeField] private UILabel m_LabelCount;
        [SerializeField] private UILabel m_LabelPrice;
        [SerializeField] private UISprite m_SpriteCurrency;
        [SerializeField] private GameObject m_BtnOK;
        [SerializeField] private GameObject m_BtnCancel;

        private Item_t_blindbox_series m_Series;
        private UI_BlindBoxBuyWnd m_Wnd;
        private List<ushort> m_Slots;
        private Dictionary<ushort, UI_Cell_BlindBoxBuyGoods> m_Goods;

        void Awake()
        {
            UIEventListener.Get(m_BtnOK).onClick = OnClickOK;
            UIEventListener.Get(m_BtnCancel).onClick = go => Hide();
        }

        void OnEnable()
        {
            Messenger<uint>.AddListener(ClientBlindBox.BlindBox_BuyBlindbox, OnBuyRes);
        }

        void OnDisable()
        {
            Messenger<uint>.RemoveListener(ClientBlindBox.BlindBox_BuyBlindbox, OnBuyRes);
        }

        public void Show(Item_t_blindbox_series series, UI_BlindBoxBuyWnd wnd, uint price, List<ushort> slots, Dictionary<ushort, UI_Cell_BlindBoxBuyGoods> goods)
        {
            m_Series = series;
            m_Wnd = wnd;
            m_Slots = slots;
            m_Goods = goods;
            m_LabelCount.text = slots.Count.ToString();
            m_LabelPrice.text = price.ToString();
            m_SpriteCurrency.spriteName = BagWndData_Def.GetUICurrencySpriteName(series.f_Currency);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnClickOK(GameObject go)
        {
            ClientBlindBox.Singleton.SendMsg_BuyBlindBox((ushort)m_Series.f_BlindBoxSeriesID, m_Slots, m_Wnd.CurrSelectCouponID);
        }

        private void OnBuyRes(uint code)
        {
            if (code != 0)
            {
                return;
            }
            foreach (UI_Cell_BlindBoxBuyGoods goods in m_Goods.Values)
            {
                goods.SetBought();
            }
            m_Wnd.CurrBuyCount += (uint)m_Slots.Count;
            m_Wnd.CurrSelsetCount = 0;
            m_Slots.Clear();
            m_Goods.Clear();
            Hide();
        }
    }
}
