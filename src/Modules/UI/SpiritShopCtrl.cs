using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The spirit exchange window's third tab: the shops on sale now, one button each, and the
    /// exchanges of the chosen shop that the player's sex may take.
    /// </summary>
    public class SpiritShopCtrl : MonoBehaviour, UI_Cell_SpiritShopBtnCtrl.IHandler
    {
        [SerializeField] private UI_Cell_SpiritShopBtnCtrl m_Pre_ShopBtn;
        [SerializeField] private UIGrid m_Grid_ShopBtn;
        [SerializeField] private UI_Cell_NewExchangeItem m_Pre_Item;
        [SerializeField] private UIGrid m_Grid_Item;

        private List<UI_Cell_SpiritShopBtnCtrl> m_ShopBtnList = new List<UI_Cell_SpiritShopBtnCtrl>();
        private List<UI_Cell_NewExchangeItem> m_CellItemList = new List<UI_Cell_NewExchangeItem>();

        public List<UI_Cell_NewExchangeItem> CellItemList
        {
            get { return m_CellItemList; }
        }

        public void ShowShopWnd()
        {
            uint openID = CSingleton<ClientSpirit>.Singleton.GetFirstOpenShopID();
            var shops = Config_t_spirit_shop_constant.Singleton.Array;
            int count = 0;
            for (int i = 0; i < shops.Length; i++)
            {
                if (!CSingleton<ClientSpirit>.Singleton.CurShopIsOpen(shops[i].f_ShopID))
                {
                    continue;
                }
                if (m_ShopBtnList.Count <= count)
                {
                    UI_Cell_SpiritShopBtnCtrl btn = NGUITools.AddChild(m_Grid_ShopBtn.gameObject, m_Pre_ShopBtn.gameObject).GetComponent<UI_Cell_SpiritShopBtnCtrl>();
                    m_ShopBtnList.Add(btn);
                }
                m_ShopBtnList[count].gameObject.SetActive(true);
                m_ShopBtnList[count].Show(this, shops[i]);
                count++;
            }
            for (int i = count; i < m_ShopBtnList.Count; i++)
            {
                m_ShopBtnList[i].gameObject.SetActive(false);
            }
            m_Grid_ShopBtn.Reposition();
            ShowShopItems(openID);
        }

        void UI_Cell_SpiritShopBtnCtrl.IHandler.OnClickMoreShopBtn(UI_Cell_SpiritShopBtnCtrl w, Item_t_spirit_shop_constant c)
        {
            for (int i = 0; i < m_ShopBtnList.Count; i++)
            {
                m_ShopBtnList[i].Reset(m_ShopBtnList[i] == w);
            }
            ShowShopItems(c.f_ShopID);
        }

        /// <summary>
        /// The exchanges of one shop that the player's sex may take, by the gender rule the
        /// window's own shop tab uses (a boy takes 0 and 2, a girl 1 and 2).
        /// </summary>
        private void ShowShopItems(uint shopID)
        {
            UI_SpiritExchangeWnd wnd = GetComponentInParent<UI_SpiritExchangeWnd>();
            ushort sexOnly = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? (ushort)0 : (ushort)1;
            var items = Config_t_spirit_shop.Singleton.Array;
            int count = 0;
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].f_ShopID != shopID || (items[i].f_Gender != (ushort)Sex_Type.Both && items[i].f_Gender != sexOnly))
                {
                    continue;
                }
                if (m_CellItemList.Count <= count)
                {
                    m_CellItemList.Add(NGUITools.AddChild(m_Grid_Item.gameObject, m_Pre_Item.gameObject).GetComponent<UI_Cell_NewExchangeItem>());
                }
                m_CellItemList[count].Show(items[i], wnd);
                count++;
            }
            for (int i = count; i < m_CellItemList.Count; i++)
            {
                m_CellItemList[i].Hide();
            }
            m_Grid_Item.Reposition();
        }
    }
}
