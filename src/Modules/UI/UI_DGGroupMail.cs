/*
 * Lets a dance group member write a mail title and body, pick target titles, and send it to the
 * server as one request. Each show subscribes to the send result and rebuilds one selectable
 * button per title from the group's title list, skipping entries flagged as the last item, and
 * each hide unsubscribes. The OK click checks both text fields, gathers the IDs of the selected
 * buttons and shows a wait indicator. The result handler always clears that indicator, and it
 * closes the window only on code 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 舞团发公会邮件给成员(队长和副队长)
    /// </summary>
    public sealed class UI_DGGroupMail : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private GameObject cancelBtn;
        [SerializeField] private GameObject okBtn;
        [SerializeField] private UIInput input;

        [SerializeField] private MailBtnCtrl mailBtnCtrlPrefab;
        [SerializeField] private UIGrid grid;
        [SerializeField] private UILabel lblInputMailContent;
        [SerializeField] private UIInput inputTitle;
        [SerializeField] private UILabel lblInputMailTitle;

        
        /// <summary>
        /// Buttons now in the grid, in title-list order; the OK click reads IsSelect and TitleId
        /// from these, so only titles that got a button can be mail targets.
        /// </summary>
        private List<MailBtnCtrl> MailBtnCtrlList = new List<MailBtnCtrl>();

        private List<RedefineDanceGroupTitle> titleList = new List<RedefineDanceGroupTitle>();
        
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_dance_regiment_group_mail;
        }
        
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(closeBtn).onClick = ClickCloseBtn;
            UIEventListener.Get(cancelBtn).onClick = ClickCancelBtn;
            UIEventListener.Get(okBtn).onClick = ClickOkBtn;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Paired with the AddListener in OnShowWnd, so a hidden window does not react to a
            // later send result and repeated shows do not register the handler twice.
            Messenger<GameMsg_S2C_DanceGroup_SendMailRes>.RemoveListener("SendMsgDanceGroupSendMailRes", SendMsgDanceGroupSendMailRes);

        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Messenger<GameMsg_S2C_DanceGroup_SendMailRes>.AddListener("SendMsgDanceGroupSendMailRes",  SendMsgDanceGroupSendMailRes);

            lblInputMailContent.text = Localization.Get("Chat_InputSendContent");
            lblInputMailTitle.text = Localization.Get("请输入标题内容 . . .");
            //显示所有头衔
            ShowAllTitle();
        }
        
        /// <summary>
        /// Reads the title list fresh on every show, so titles changed while the window was hidden
        /// appear; entries with isLastItem set get no button.
        /// </summary>
        private void ShowAllTitle()
        {
            for (int i = 0; i < MailBtnCtrlList.Count; i++)
            {
                NGUITools.Destroy(MailBtnCtrlList[i].gameObject);
            }
            MailBtnCtrlList.Clear();
            titleList = CSingleton<ClientDanceRegiment>.Singleton.GetTitleList();
            

            for (int i = 0; i < titleList.Count; i++)
            {
                if (titleList[i].isLastItem)
                {
                    continue;
                }

                // The previous set is removed above, so each show rebuilds one set in the grid and
                // in MailBtnCtrlList.
                var item = NGUITools.AddChild(grid.gameObject, mailBtnCtrlPrefab.CachedGameObject);
                var ctrl = item.GetComponent<MailBtnCtrl>();
                ctrl.InitInfo(titleList[i]);
                MailBtnCtrlList.Add(ctrl);
            }
        }

        void ClickCloseBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        void ClickCancelBtn(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// The title is checked before the content, so with both empty only the title tip appears
        /// and nothing is sent. Selected buttons add their TitleId to the request in list order;
        /// with none selected the request is still sent with no title IDs. The wait indicator stays
        /// up until SendMsgDanceGroupSendMailRes runs.
        /// </summary>
        void ClickOkBtn(GameObject go)
        {
            var mailTitle = inputTitle.value;
            if (string.IsNullOrEmpty(mailTitle))
            {
                UIMessageMgr.ShowMessageTipsById("请输入邮件标题!");

                return;
            }
            
            var mailContent = input.value;
            if (string.IsNullOrEmpty(mailContent))
            {
                UIMessageMgr.ShowMessageTipsById("DanceGroup_InputMailContent");
                return;
            }
            
            
            GameMsg_C2S_DanceGroup_SendMail m = new GameMsg_C2S_DanceGroup_SendMail();
            m.m_strMailContent = mailContent;
            m.m_strMailTitle = mailTitle;
            for (int i = 0; i < MailBtnCtrlList.Count; i++)
            {
                if (MailBtnCtrlList[i].IsSelect)
                {
                    m.m_listTitleID.Add(MailBtnCtrlList[i].TitleId);
                }
            }

            CSingleton<ClientDanceRegiment>.Singleton.SendMsgDanceGroupSendMail(m);
            UIMessageMgr.ShowMsgWait(true);
        }

        /// <summary>
        /// A code of 0 shows the success tip and closes the window; any other code is turned into a
        /// string and used as a tip ID, and the window stays open for another try. A null message
        /// skips both, but the wait indicator is cleared in every case.
        /// </summary>
        void SendMsgDanceGroupSendMailRes(GameMsg_S2C_DanceGroup_SendMailRes msg)
        {
            if (msg != null)
            {
                if (msg.m_nMsgCode == 0)
                {
                    UIMessageMgr.ShowMessageTipsById("DanceGroup_MailSendSuc");
                    Close();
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
