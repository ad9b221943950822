/*
 * Popup window that lists every entry of Config_t_family_head_frame as a UI_Cell_FamilyHelp row.
 * Each time it opens, it reads the family's highest kinship value, rebuilds all rows and lays them
 * out with the grid. A row's activate button calls ActiveHeadFrame, which asks ClientFamily to
 * request that frame. When strGetFamilyHeadFrameRes arrives, every row recomputes its state using
 * the kinship value read at open.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_FamilyHelp : UI_PopupWnd
    {
        [SerializeField]
        private GameObject  prefabCell;
        [SerializeField]
        private GameObject  cellRoot;
        [SerializeField]
        private UIGrid      grid;

        List<UI_Cell_FamilyHelp> listCell = new List<UI_Cell_FamilyHelp>();
        /// <summary>
        /// Read once per open in OnShowWnd and reused by OnGetFamilyHeadFrameRes for later
        /// refreshes.
        /// </summary>
        uint maxValue;
        public static void CreateWnd()
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_family_help);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_family_help;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The listener added here is removed in RemoveMessage, so the two calls must stay
            // paired.
            Messenger.AddListener(ClientFamily.strGetFamilyHeadFrameRes, OnGetFamilyHeadFrameRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(ClientFamily.strGetFamilyHeadFrameRes, OnGetFamilyHeadFrameRes);
           
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            maxValue = CSingleton<ClientFamily>.Singleton.MaxKinshipValue;
            for (int i = 0; i < listCell.Count; i++)
            {
                NGUITools.Destroy(listCell[i].gameObject);
            }
            listCell.Clear();
            for (int i = 0; i < Config_t_family_head_frame.Singleton.Array.Length; i++)
            {
                // Cells from an earlier open are removed first, and listCell keeps every current one, so a
                // refresh covers them all.
                GameObject obj = NGUITools.AddChild(cellRoot, prefabCell);
                obj.name = i.ToString();
                UI_Cell_FamilyHelp cell = obj.GetComponent<UI_Cell_FamilyHelp>();
                cell.Show(maxValue,Config_t_family_head_frame.Singleton.Array[i], this);
                listCell.Add(cell);
            }
            // Reposition runs after all rows are added, so the grid lays out the full set once.
            grid.Reposition();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        public void ActiveHeadFrame(uint itemID)
        {
            CSingleton<ClientFamily>.Singleton.SendMsgGetFamilyHeadFrame(itemID);
        }

        private void OnGetFamilyHeadFrameRes()
        {
            // Rows refresh in place rather than being rebuilt; each row rereads ownership from the
            // item store.
            for (int i = 0; i<listCell.Count;i++)
            {
                listCell[i].RefreshActiveState(maxValue);
            }
        }
    }
}
