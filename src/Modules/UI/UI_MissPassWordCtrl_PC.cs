/*
 * Runs the PC forgotten-password flow as three panels shown in order: user name check, security
 * answers and new password. Checking the name asks the SDK whether the user exists, then fetches
 * that user's security questions. With at least two questions, it shows the first question plus
 * one of the next two and stores their IDs in info1 and info2; the two popup lists can swap in
 * other questions. Confirming sends both answers, and a returned token unlocks the new-password
 * panel. Its submit sends the user name, new password and token, and success returns to the login
 * window.
 */
using ClientData;
using ClientNetwork;
using UnityEngine;
using Drarito;
using static Drarito.Sdk;
using UnityEngine.UI;
using System.Collections.Generic;
using GMProto;



namespace Modules.UI
{
    public class UI_MissPassWordCtrl_PC : MonoBehaviour
    {
        [SerializeField]
        public GameObject m_Back;
        [SerializeField]
        public GameObject m_Close;
        [SerializeField]
        public UIInput m_Account;
        public GameObject m_BtnCheckUserId;
        //UI窗口相关 
        [SerializeField]
        public GameObject m_LoginWnd;
        [SerializeField]
        public GameObject m_MissPasswordWnd;           
        [SerializeField]
        public GameObject m_CheckUserIdWnd;           
        [SerializeField]
        public GameObject m_VerificationQuestionWnd;
        [SerializeField]
        private UIPopupList _popupList1;
        [SerializeField]
        private UIPopupList _popupList2;
        [SerializeField]
        public UILabel m_Question1;
        [SerializeField]
        public UILabel m_Question2;
        [SerializeField]
        public UIInput m_Answer1;
        [SerializeField]
        public UIInput m_Answer2;
        [SerializeField]
        public GameObject m_BtnConfim;
        [SerializeField]
        public GameObject m_setNewPasswordWnd;

        [SerializeField]
        public UIInput Input_NewPassword;
        [SerializeField]
        public UIInput Input_ConfimPassword;
        [SerializeField]
        public GameObject Btn_SetNewPassword;

        private int QuestionId1;
        private int QuestionId2;
        /// <summary>
        /// Questions fetched for the current user name. The popup handlers map a selected item's
        /// position in the popup's items to the same position in this list, so the popup items must
        /// be listed in this list's order.
        /// </summary>
        private List<QuestionGetBack> _questionInfo;

        /// <summary>
        /// Token from a successful answer check; SecurityPassword needs it when the new password is
        /// submitted.
        /// </summary>
        private string confimPasswordToken;



        void Awake()
        {
            // The flow starts at the user name panel with the later panels hidden.
            m_CheckUserIdWnd.SetActive(true);
            m_VerificationQuestionWnd.SetActive(false);
            m_setNewPasswordWnd.SetActive(false);
            UIEventListener.Get(m_Back).onClick = ClickBtnBack;
            UIEventListener.Get(m_Close).onClick = ClickBtnClose;
            UIEventListener.Get(m_BtnCheckUserId).onClick = ClickBtnBtnCheckUserId;
            UIEventListener.Get(m_BtnConfim).onClick = ClickBtnBtnConfim;

            UIEventListener.Get(Btn_SetNewPassword).onClick = ClickSetNewPasswordBtn;
        }
        void Start()
        {
            // Picking a popup item replaces the shown question with its localized text and copies
            // that question's ID into info1 (info2 for the second popup), so the answer is sent
            // against the chosen question.
            EventDelegate.Add(_popupList1.onChange, () => {
                m_Question1.text = Localization.Get(_popupList1.value);
                int ss = _popupList1.items.IndexOf(_popupList1.value);
                QuestionId1 = _questionInfo[ss].QuestionId;
                info1.QuestionId = QuestionId1;
            });
            EventDelegate.Add(_popupList2.onChange, () => {
                m_Question2.text = Localization.Get(_popupList2.value);
                int ss = _popupList2.items.IndexOf(_popupList2.value);
                QuestionId2 = _questionInfo[ss].QuestionId;
                info2.QuestionId = QuestionId2;
            });
        }
        private void ClickBtnBtnConfim(GameObject go)
        {
            // Answers are read at click time, while the question IDs in info1 and info2 are
            // whatever GetQuestionBack or the popups set last. The user name comes from the first
            // panel's input.
            List<QuestionAnswerItem> questionAnswerItem = new List<QuestionAnswerItem>();
            info1.Answer = m_Answer1.value;
            info2.Answer = m_Answer2.value;
            questionAnswerItem.Add(info1);
            questionAnswerItem.Add(info2);
            SendVerificationQuestion send = new SendVerificationQuestion {
                QuestionAnswer = questionAnswerItem,
                UserName = m_Account.value,
            };
            DraritoSdkMsg.CreateInstance().VerificationQuestion(send, ValidatedPassword, GenericReturn);
        }

        /// <summary>
        /// On success the token is kept for the reset request and the flow moves to the
        /// new-password panel; a null result leaves the question panel open.
        /// </summary>
        private void ValidatedPassword(LoginBack loginback) {
            if(loginback == null ) {
                return;
            }          
            confimPasswordToken = loginback.Token;
            m_VerificationQuestionWnd.SetActive(false);
            m_setNewPasswordWnd.SetActive(true);
        }


        /// <summary>
        /// Error callback for the answer check. A code of 0 shows the reset-success tip; any other
        /// code shows the server message.
        /// </summary>
        private void GenericReturn(GenericReturn genericReturn) {
            if(genericReturn.Code == 0) {
                UIMessageMgr.ShowMessageTips("重置密码成功");
            } else {
                UIMessageMgr.ShowMessageTips(genericReturn.Message);
            }         
        }

        private void ClickBtnBtnCheckUserId(GameObject go)
        {
            DraritoSdkMsg.CreateInstance().CheckUserName(m_Account.value,CheckCallBack);
        } 

        /// <summary>
        /// Code 0 means the user name exists, and only then are its questions requested. Errors
        /// from that request go to GenericReturnBack, which is empty.
        /// </summary>
        private void CheckCallBack(GenericReturn msg) {
            if (msg.Code == 0) {
                DraritoSdkMsg.CreateInstance().GetPartQuestion(m_Account.value, GetQuestionBack, GenericReturnBack);
            } else {
                UIMessageMgr.ShowMessageTips(Localization.Get("没有此用户名"));
            }
        }

        private void GetQuestionBack(List<QuestionGetBack> questionGetBack) {
            // With fewer than two questions there is nothing to verify, so the flow closes and
            // returns to the login window.
            if(questionGetBack.Count < 2) {
                UIMessageMgr.ShowMessageTips("您未設定密保問題");
                m_LoginWnd.SetActive(true);
                m_MissPasswordWnd.SetActive(false);
                return;
            }
            _questionInfo = questionGetBack;
            m_CheckUserIdWnd.SetActive(false);
            m_VerificationQuestionWnd.SetActive(true);
            m_Question1.text = questionGetBack[0].QuestionName;
            // Random.Range with int bounds excludes the max. With exactly two questions, Min gives
            // 2, so index is always 1; with three or more, Min caps at 3, so index is 1 or 2.
            // Question 0 is always the first one shown.
            int index = UnityEngine.Random.Range(1, Mathf.Min(questionGetBack.Count, 3));
            m_Question2.text = questionGetBack[index].QuestionName;
            QuestionId1 = questionGetBack[0].QuestionId;
            QuestionId2 = questionGetBack[index].QuestionId;
            info1.QuestionId = QuestionId1;
            info2.QuestionId = QuestionId2;
        }






        public static void GenericReturnBack(GenericReturn genericReturn)
        {
        }

        /// <summary>
        /// Request items holding the question IDs and answers; the same two objects are reused in
        /// every confirm request.
        /// </summary>
        private QuestionAnswerItem info1 = new QuestionAnswerItem();
        private QuestionAnswerItem info2 = new QuestionAnswerItem();

        private void ClickBtnBack(GameObject go)
        {
            m_LoginWnd.SetActive(true);
            m_MissPasswordWnd.SetActive(false);
        }

        private void ClickBtnClose(GameObject go)
        {
            m_LoginWnd.SetActive(true);
            m_MissPasswordWnd.SetActive(false);
        }

    /// <summary>
    /// Compares the two entries for exact equality. On a match it sends the first panel's user
    /// name, the new password and the token kept by ValidatedPassword.
    /// </summary>
    private void ClickSetNewPasswordBtn(GameObject go) {
            string newPsw = Input_NewPassword.value;
            string confimPsw = Input_ConfimPassword.value;
            if (newPsw != confimPsw) {
                UIMessageMgr.ShowMessageTips(Localization.Get("两次密码输入不一致"));
                return;
            }
            DraritoSdkMsg.CreateInstance().SecurityPassword(m_Account.value, newPsw, confimPasswordToken, SetNewPasswordReturn);
        }

        /// <summary>
        /// On success it returns to the login window and hides this flow's panels; any other code
        /// leaves the new-password panel open.
        /// </summary>
        private void SetNewPasswordReturn(GenericReturn genericReturn) {
            if (genericReturn.Code == 0) {
                UIMessageMgr.ShowMessageTips(Localization.Get("重置密码成功"));
                m_LoginWnd.SetActive(true);
                m_setNewPasswordWnd.SetActive(false);
                m_MissPasswordWnd.SetActive(false);
            }
        }
    }
}
