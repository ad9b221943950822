/*
 * Lets the player edit the remark shown for a family member. CreateWnd passes the
 * ClientFamilyMember as window data, and OnShowWnd shows its current remark or the default family
 * label when it has none. The input is cut to FamilyRemarksLimitLenght on every change, the OK
 * button sends the new remark after a sensitive-word check, and the window closes when the update
 * result event arrives.
 */
namespace Modules.UI
{
    using System;
    using UnityEngine;  
    using Common;
    using ClientData;  
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;
    using UnityGMClient;  
    using Common.Messenger;

    /// <summary>
    /// 家族
    /// </summary>
    public class UI_FamilyRemarks : UI_PopupWnd
    {
        /// <summary>
        /// 当前成员昵称
        /// </summary>
        [SerializeField]
        private UILabel lblNowRemarks;
        /// <summary>
        /// 新昵称输入窗口
        /// </summary>
        [SerializeField]
        private UIInput inputSetRemarks;
        /// <summary>
        /// 家族成员信息
        /// </summary>
        private ClientFamilyMember member;

        /// <summary>
        /// 家族昵称字数限制
        /// </summary>
        public static int FamilyRemarksLimitLenght = 12;

        public static void CreateWnd(ClientFamilyMember member)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_family_remarks, UIFlag.none, false, member);
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_family_remarks;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Every edit goes through InputValueChanged, so the field never holds more than the
            // limit.
            EventDelegate.Add(this.inputSetRemarks.onChange, new EventDelegate.Callback(this.InputValueChanged));
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint, string>.AddListener(ClientFamily.strUpdateFamilyRemarksRes, new Callback<uint, string>(this.OnUpdateFamilyRemarksRes));
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint, string>.RemoveListener(ClientFamily.strUpdateFamilyRemarksRes, new Callback<uint, string>(this.OnUpdateFamilyRemarksRes));
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            this.member = (ClientFamilyMember)wndData.ExData;
            if (this.member != null)
            {
                this.lblNowRemarks.text = string.IsNullOrEmpty(member.remarks) ? Localization.Get("家属") : member.remarks;
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        /// <summary>
        /// Writes back the input cut by GetStringByLength with the 12 limit, so text typed or
        /// pasted past the limit is dropped.
        /// </summary>
        private void InputValueChanged()
        {
            this.inputSetRemarks.value = CommonFunc.GetStringByLength(this.inputSetRemarks.value, FamilyRemarksLimitLenght);
        }

        /// <summary>
        /// Filled by the out parameter of the sensitive-word check and shown in the rejection tip.
        /// </summary>
        private string SensitiveWords = "";
        protected override void OnClickBtnOk(GameObject go)
        {
            string remarksText = inputSetRemarks.value;
            // An unchanged remark returns without a message and without closing the window.
            if (remarksText.Equals(member.remarks))
            {
                return;
            }
            // The text is passed by ref, so whatever the filter leaves in it is what gets sent.
            if (FilterSensitiveWords.IsContainSensitiveWords(ref remarksText, out SensitiveWords))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), SensitiveWords));
            }
            else
            {
                CSingleton<ClientFamily>.Singleton.SendMsgUpdateRemarks(member.roleID, remarksText);
            }
        }

        /// <summary>
        /// Closes on any remark update result, whatever role it names.
        /// </summary>
        private void OnUpdateFamilyRemarksRes(uint roleid, string remarks)
        {
            this.CloseWnd();
        }
    }
}
