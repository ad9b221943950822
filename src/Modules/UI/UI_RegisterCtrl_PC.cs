/*
 * Handles the PC registration form. After UI_LoginWnd_PC's account and password checks pass and
 * both password fields match, it registers through the SDK and then logs in with the same inputs.
 * The login callback saves the credentials and stores the LoginBack. It then opens the
 * check-login-type window when no bind type is set, or passes a JSON login result to the SDK. Back
 * and Close return to the login window; registration errors keep the register window shown, and
 * login errors reshow the login window.
 */
using ClientData;
using ClientNetwork;
using UnityEngine;
using Drarito;
using static Drarito.Sdk;
using UnityEngine.UI;
using GMProto;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_RegisterCtrl_PC : MonoBehaviour
    {
        [SerializeField]
        public GameObject m_Back;
        [SerializeField]
        public GameObject m_Close;
        [SerializeField]
        public UIInput m_Account;
        [SerializeField]
        public UIInput m_Password;
        [SerializeField]
        public UIInput m_PasswordAgain;
        [SerializeField]
        public GameObject m_BtnRegister;
        //UI窗口相关       
        [SerializeField]
        public GameObject m_LoginWnd;
        [SerializeField]
        public GameObject m_RegisterWnd;
        [SerializeField]
        public GameObject m_SetTokenWnd;

        [SerializeField]
        private GameObject m_CheckLoginTypeWnd;

        void Awake()
        {
            UIEventListener.Get(m_Back).onClick = ClickBtnBack;
            UIEventListener.Get(m_Close).onClick = ClickBtnClose;
            UIEventListener.Get(m_BtnRegister).onClick = ClickBtnBtnRegister;
        }
        private void ClickBtnBack(GameObject go)
        {
            // Back and Close do the same thing: show the login window and hide this one.
            m_LoginWnd.SetActive(true);
            m_RegisterWnd.SetActive(false);
        }
        private void ClickBtnClose(GameObject go)
        {
            m_LoginWnd.SetActive(true);
            m_RegisterWnd.SetActive(false);
        }

        private void ClickBtnBtnRegister(GameObject go)
        {
            // Each check shows its own tip when it fails, and && skips the password check once the
            // account check fails. Only when both pass is the mismatch tip possible.
            if (UI_LoginWnd_PC.CheckAccount(m_Account.value) && UI_LoginWnd_PC.CheckPassword(m_Password.value))
            {
                string pwd1 = m_Password.value;
                string pwd2 = m_PasswordAgain.value;
                if (string.Compare(pwd1,pwd2) == 0)
                {
                    DraritoSdkMsg.CreateInstance().Registration(m_Account.value, m_Password.value, Regist_LoginCallback, RegistGenericReturn);
                }
                else
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("两次密码输入不一致"));
                }

            }


        }

        /// <summary>
        /// Runs after registration succeeds; the LoginBack passed in is not read, and a fresh login
        /// with the typed inputs supplies the one RegistCallBack uses.
        /// </summary>
        private void Regist_LoginCallback(LoginBack loginBack) {          
            DraritoSdkMsg.CreateInstance().Login(m_Account.value, m_Password.value, RegistCallBack, loginGenericReturn);
        }


        /// <summary>
        /// Shows the login error and reshows the login window so the user can sign in with the new
        /// account by hand.
        /// </summary>
        public void loginGenericReturn(GenericReturn genericReturn) {
            UIMessageMgr.ShowMessageTips(genericReturn.Message);
            m_LoginWnd.SetActive(true);
        }


        /// <summary>
        /// Hides both the register and login windows before branching, so the check-login-type
        /// window or the SDK's login callback is what follows. Saving the credentials and storing
        /// the LoginBack come first, so the check-login-type window can read that stored LoginBack.
        /// </summary>
        private void RegistCallBack(LoginBack loginBack)
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("注册成功"));
            // channelid is the same fixed value used by the other PC login paths; idfa is set
            // empty only in the branch that sends the JSON.
            DraritoSDKLoginRes draritoSDKLoginRes = new DraritoSDKLoginRes
            {
                cuid = loginBack.UId,
                cuname = loginBack.UserName,
                channelid = "20",
                token = loginBack.Token,
            };
            m_RegisterWnd.SetActive(false);
            m_LoginWnd.SetActive(false);
            // 注册后进入登录流程，保存账户密码
            CSingleton<ClientLogin>.Singleton.SavePcAccount(m_Account.value, m_Password.value);
            DraritoSDKManager.setLoginBack(loginBack);
            if (loginBack.BindType == (int)BindTypeEnum.None)
            {
                m_CheckLoginTypeWnd.SetActive(true);
            }
            else
            {
                draritoSDKLoginRes.idfa = "";
                string json = JsonUtility.ToJson(draritoSDKLoginRes);
                DraritoSDKManager.Singleton.DraritoSDK.LoginCallback(json);
            }
        }

        /// <summary>
        /// Shows the server message and keeps the register window active so the user can correct
        /// the inputs.
        /// </summary>
        public void RegistGenericReturn(GenericReturn genericReturn)
        {
            UIMessageMgr.ShowMessageTips(genericReturn.Message);
            m_RegisterWnd.SetActive(true);
        }
    }

}
