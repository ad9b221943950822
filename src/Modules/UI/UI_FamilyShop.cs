using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The family shop: the exchange goods for boys or for girls (the player's own sex first), one
    /// cell each. Clicking a cell selects it, and tries on or takes off a piece of clothing;
    /// exchanging sends the goods to a family member chosen in the send list.
    /// </summary>
    public class UI_FamilyShop : UIWndBase
    {
        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject btnBoy;
        [SerializeField]
        private GameObject btnGirl;
        [SerializeField]
        private GameObject cellPrefab;
        [SerializeField]
        private UIGrid grid;

        private List<UI_Cell_FamilyShop> cellList = new List<UI_Cell_FamilyShop>();
        /// <summary>The clothes tried on, by item id.</summary>
        private List<uint> putOnList = new List<uint>();
        private byte showSex;
        private uint selectedID;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_family_shop;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = go => Close();
            UIEventListener.Get(btnBoy).onClick = go => ShowGoods((byte)Sex_Type.Boy);
            UIEventListener.Get(btnGirl).onClick = go => ShowGoods((byte)Sex_Type.Girl);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            putOnList.Clear();
            selectedID = 0;
            ShowGoods((byte)CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < cellList.Count; i++)
                cellList[i].Hide();
        }

        private void ShowGoods(byte sex)
        {
            showSex = sex;
            byte mySex = (byte)CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            List<Item_t_family_exchange> goods = Config_t_family_exchange.Singleton.GetExchangeList(sex, mySex);
            for (int i = 0; i < goods.Count; i++)
            {
                if (i == cellList.Count)
                    cellList.Add(NGUITools.AddChild(grid.gameObject, cellPrefab).GetComponent<UI_Cell_FamilyShop>());
                cellList[i].Show(goods[i], this, sex == mySex);
                cellList[i].RefreshSelected(selectedID);
                cellList[i].CheckClothEquiped();
            }
            for (int i = goods.Count; i < cellList.Count; i++)
                cellList[i].Hide();
            grid.Reposition();
        }

        public bool IsPutOnEquip(ClientItemData item)
        {
            return putOnList.Contains(item.ItemID);
        }

        public void ClickOneItem(Item_t_family_exchange config, ClientItemData item)
        {
            selectedID = config.f_ExchangeID;
            if (item.IsEquip())
            {
                if (!putOnList.Remove(item.ItemID))
                    putOnList.Add(item.ItemID);
            }
            for (int i = 0; i < cellList.Count; i++)
            {
                cellList[i].RefreshSelected(selectedID);
                cellList[i].CheckClothEquiped();
            }
        }

        /// <summary>Opens the list of the family members who can take these goods.</summary>
        public void SendFamilyMember(Item_t_family_exchange config)
        {
            FamilySendListExData data = new FamilySendListExData();
            data.exchangeId = config.f_ExchangeID;
            data.sexType = (Sex_Type)showSex;
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_family_send_list, UIID, false, data);
        }
    }
}
