/*
 * Lists the dance group titles a chosen member can be moved to, and relays the assign request and
 * its result. OnShowWnd takes the member from the window data and rebuilds one TransferItemCtrl
 * per eligible title, handing each the member's role id, the title and this window.
 * SendMsgAssignTitle sends a request and turns on the wait indicator, and SendMsgAssignTitleRes
 * turns it off.
 */
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UIAnimation;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_AssignTitleWnd : UIWndBase
    {
        [SerializeField]
        GameObject closeBtn;

        [SerializeField]
        UIGrid grid;

        [SerializeField]
        GameObject prefab;

        /// <summary>
        /// Refilled from ClientDanceRegiment on each show; it includes entries that the grid filter
        /// leaves out.
        /// </summary>
        List<RedefineDanceGroupTitle> CurrTitleList = new List<RedefineDanceGroupTitle>();

        private RedefineDanceGroupMember CurrRedefineDanceGroupMember = null;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_transfor_post;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Paired with the AddListener in OnShowWnd, so assign results are ignored while the
            // window is hidden.
            Messenger<GameMsg_S2C_DanceGroup_AssignTitleRes>.RemoveListener("DanceGroupAssignTitleRes", SendMsgAssignTitleRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Messenger<GameMsg_S2C_DanceGroup_AssignTitleRes>.AddListener("DanceGroupAssignTitleRes", SendMsgAssignTitleRes);

            if (null != wndData && null != wndData.ExData)
            {
                this.CurrRedefineDanceGroupMember = wndData.ExData as ClientData.RedefineDanceGroupMember;
            }
            // Each show clears the items already in the grid before adding new ones.
            NGUITools.DestroyChildren(grid.transform);
            CurrTitleList = CSingleton<ClientDanceRegiment>.Singleton.GetTitleList();
            for (int i = 0; i < CurrTitleList.Count; i++)
            {
                // Skips entries flagged isLastItem and the title with id 1, and adds nothing at
                // all when no member was passed.
                if (!(CurrTitleList[i].isLastItem) && null != CurrRedefineDanceGroupMember && CurrTitleList[i].titleInfo.m_nID != 1)
                {
                    GameObject item = NGUITools.AddChild(grid.gameObject, prefab);
                    item.GetComponent<TransferItemCtrl>().ShowUI(this.CurrRedefineDanceGroupMember.memberInfo.m_nRoleID,CurrTitleList[i].titleInfo, this);
                }
            }
        }

        void ClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        public void SendMsgAssignTitle(GameMsg_C2S_DanceGroup_AssignTitle msg)
        {
            CSingleton<ClientDanceRegiment>.Singleton.SendMsgDanceGroupAssignTitle(msg);
            UIMessageMgr.ShowMsgWait(true);
        }

        private void SendMsgAssignTitleRes(GameMsg_S2C_DanceGroup_AssignTitleRes msg)
        {
            if (null != msg)
            {
                // Success shows a tip and closes the window; a failure code is shown as a tip and
                // the list stays open for another choice. The wait indicator clears in every case,
                // including a null message.
                if (msg.m_nMsgCode == 0)
                {
                    UIMessageMgr.ShowMessageTipsById("DanceGroup_SucTransferTitle");
                    UIManager.HideUIWnd(UIID);
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
                }
            }
            UIMessageMgr.ShowMsgWait(false);
        }

    }
}
