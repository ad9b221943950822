/*
 * Lets the player choose a family member to receive a gift for one exchange entry. OnShowWnd reads
 * the exchange ID and a sex from FamilySendListExData, and Show lists the eligible members in
 * reusable cells. A cell selection arrives as a toggle-select event that stores the role ID, the
 * send button sends it with the exchange ID to ClientFamily, and the send result event shows a tip
 * and closes the window.
 */
namespace Modules.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ClientData;
    using Common;
    using Common.Messenger;
    using UnityEngine;
    using UnityGMClient.Network.Utility;

    public class UI_FamilySendList : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private GameObject btnClose;

        [SerializeField]
        private GameObject cellPrefab;

        [SerializeField]
        private UIGrid grid;

        [SerializeField]
        private GameObject m_BtnSend;

        /// <summary>
        /// Exchange entry this list sends for, set on each Show.
        /// </summary>
        private uint exchangeID;
        /// <summary>
        /// Role ID from the latest toggle-select event; the send button uses it as it stands.
        /// </summary>
        private uint m_RoleID;
        /// <summary>
        /// Cells grow as needed and are never removed; OnHideWnd hides them all.
        /// </summary>
        private List<UI_Cell_FamilySend> cellList = new List<UI_Cell_FamilySend>();

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_family_send_list;
            }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.btnClose).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
            UIEventListener.Get(this.m_BtnSend).onClick = new UIEventListener.VoidDelegate(this.OnClickSend);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData must be a FamilySendListExData, because Show reads both fields from it.
            FamilySendListExData dataStruct = wndData.ExData as FamilySendListExData;
            this.Show(dataStruct.exchangeId, dataStruct.sexType);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Hiding every cell here matters because Show only turns on as many cells as it has
            // members, so extra cells from a longer earlier list stay hidden.
            for (int i = 0; i < this.cellList.Count; i++)
            {
                this.cellList[i].Hide();
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener(ClientFamily.strFamilySendExchangeGiftRes, new Callback<bool>(this.OnSendExchangeGiftRes));
            Messenger<uint>.AddListener(ClientFamily.strFamilySendToggleSelect, new Callback<uint>(this.OnFamilySendToggleSelect));
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener(ClientFamily.strFamilySendExchangeGiftRes, new Callback<bool>(this.OnSendExchangeGiftRes));
            Messenger<uint>.RemoveListener(ClientFamily.strFamilySendToggleSelect, new Callback<uint>(this.OnFamilySendToggleSelect));
        }

        private void Show(uint sendConfigID, Sex_Type sendSex)
        {
            this.exchangeID = sendConfigID;
            // If any exchange row with this ID has f_Gender 2, every member is listed; otherwise
            // only members whose sex byte equals sendSex are listed.
            bool freeSend = Config_t_family_exchange.Singleton.Array.Where(x => x.f_Gender == 2 && x.f_ExchangeID == sendConfigID).Count() > 0;
            List<ClientFamilyMember> families = new List<ClientFamilyMember>();
            for (int i = 0; i < CSingleton<ClientFamily>.Singleton.SelfFamilyMemberList.Count; i++)
            {
                if (freeSend || CSingleton<ClientFamily>.Singleton.SelfFamilyMemberList[i].playerInfo.m_nSex == (byte)(sendSex))
                {
                    families.Add(CSingleton<ClientFamily>.Singleton.SelfFamilyMemberList[i]);
                }
            }
            // Reuses existing cells by index and adds new ones only past the end. Example: 3 cells
            // and 5 members reuse 3 cells and add 2.
            for (int j = 0; j < families.Count; j++)
            {
                if (j < cellList.Count)
                {
                    cellList[j].Show(families[j]);
                }
                else
                {
                    UI_Cell_FamilySend ui_Cell_FamilySend = NGUITools.AddChild(this.grid.gameObject, this.cellPrefab).GetComponent<UI_Cell_FamilySend>();
                    ui_Cell_FamilySend.Show(families[j]);
                    this.cellList.Add(ui_Cell_FamilySend);
                }
            }
            // Lays out the grid again after the cells are shown or added.
            this.grid.Reposition();
        }

        private void OnClickClose(GameObject go)
        {
            this.Close();
        }

        private void OnFamilySendToggleSelect(uint roleId)
        {
            this.m_RoleID = roleId;
        }

        private void OnClickSend(GameObject go)
        {
            // The false argument is also passed through to the server.
            CSingleton<ClientFamily>.Singleton.SendMsgFamilySendExchangeGift(this.m_RoleID, this.exchangeID, false);
        }

        private void OnSendExchangeGiftRes(bool buyType)
        {
            // The success tip shows only when the flag is false, but the window closes on every
            // result.
            if (!buyType)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("赠送成功"));
            }
            this.Close();
        }
    }
}
