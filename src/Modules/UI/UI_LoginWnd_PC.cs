/*
 * Runs the main PC login window, opened through the UIWndBase framework under the ui_pc_login_wnd
 * flag. Each time the window is shown, it loads the saved PC account from ClientLogin. After an
 * account switch it only fills the inputs and clears the switch flag; otherwise it fills them and
 * logs in at once. A successful login, from the button or the automatic login, stores the
 * LoginBack, saves the credentials and passes a JSON login result to the SDK. Other buttons open
 * the register or forgotten-password subwindows, start a guest login that leads to binding when
 * unbound, or close the window.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientData;
using UnityGMClient;
using ClientNetwork;
using GMProto;
using Drarito;
using static Drarito.Sdk;
using UnityGMClient.Network.Utility;
using Common;
using UnityGMClient.Network.SimpleWebRTC;

namespace Modules.UI
{
    public sealed class UI_LoginWnd_PC : UIWndBase
    {
        private Language _language = Language.Chinese;
        public GameObject m_CountList;
        [SerializeField]
        public UIInput account;
        [SerializeField]
        public UIInput password;
        [SerializeField]
        private GameObject m_MissPassWord;
        [SerializeField]
        private GameObject m_GuestLogin;
        [SerializeField]
        private GameObject m_Btn_GoBack;
        [SerializeField]
        private GameObject m_CheckLoginTypeWnd;
        [SerializeField]
        public GameObject m_BtnRegister;
        [SerializeField]
        public GameObject m_BtnLogin;
        [SerializeField]
        private GameObject m_LoginWnd;
        [SerializeField]
        private GameObject m_RegisterWnd;
        [SerializeField]
        private static GameObject m_SetTokenWnd;
        [SerializeField]
        private GameObject m_BindAccount;
        [SerializeField]
        private GameObject m_MissPasswordWnd;

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_pc_login_wnd;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_LoginWnd.SetActive(true);
            UIEventListener.Get(m_BtnRegister).onClick = ClickBtnRegister;
            UIEventListener.Get(m_BtnLogin).onClick = ClickBtnLogin;
            UIEventListener.Get(m_MissPassWord).onClick = OnClickButtonMissPassWord;
            UIEventListener.Get(m_GuestLogin).onClick = OnClickButtonGuestLogin;
            UIEventListener.Get(m_Btn_GoBack).onClick = OnclickButtonGoBack;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Reactivated on every show because the register, guest bind and forgotten-password
            // flows hide this subwindow.
            m_LoginWnd.SetActive(true);

            Account  account = CSingleton<ClientLogin>.Singleton.GetPcSavedAccount();

            // The switch flag is consumed here, so only the next show skips the automatic login;
            // later shows log in automatically again whenever an account is saved.
            if (DraritoSDKManager.Singleton.isChangeAccount) {
                if (account != null) {
                    this.account.value = account.name;
                    this.password.value = account.password;             
                }
                DraritoSDKManager.Singleton.isChangeAccount = false;
            }
            else {           
                if (account != null)
                {
                    this.account.value = account.name;
                    this.password.value = account.password;           
                    // The automatic login sends the saved credentials. PcLoginBack then saves the
                    // input field values, which were just set to those same credentials.
                    DraritoSdkMsg.CreateInstance().Login(account.name, account.password, PcLoginBack, GenericReturnBack);
                }        
            }

        }



        private void ClickBtnRegister(GameObject go)
        {
            // Records the register UI type on the SDK manager before swapping subwindows.
            DraritoSDKManager.Singleton._pcUesUIType = DraritoSDKManager.UIType.Register;
            m_RegisterWnd.SetActive(true);
            m_LoginWnd.SetActive(false);
            Debug.Log("PcGenericReturn--Register=" + DraritoSDKManager.Singleton._pcUesUIType);

        }

        private void ClickBtnLogin(GameObject go)
        {       
            DraritoSdkMsg.CreateInstance().Login(this.account.value, this.password.value, PcLoginBack, GenericReturnBack);
        }

        /// <summary>
        /// Success path for both manual and automatic login. It hides the login subwindow, stores
        /// the LoginBack, saves the typed credentials and shows a tip. It then hands the SDK a JSON
        /// result with user ID, user name, the fixed channelid, token and an empty idfa. Unlike the
        /// bind and register paths, it does not check the bind type.
        /// </summary>
        public void PcLoginBack(LoginBack loginBack)
        {
            DraritoSDKLoginRes draritoSDKLoginRes = new DraritoSDKLoginRes
            {
                cuid = loginBack.UId,
                cuname = loginBack.UserName,
                channelid = "20",
                token = loginBack.Token,
            };
            m_LoginWnd.SetActive(false);
            DraritoSDKManager.setLoginBack(loginBack);
            // pc端登录后，保存账号信息
            CSingleton<ClientLogin>.Singleton.SavePcAccount(this.account.value, this.password.value);

            UIMessageMgr.ShowMessageTips(Localization.Get("登录成功"));

            draritoSDKLoginRes.idfa = "";
            string json = JsonUtility.ToJson(draritoSDKLoginRes);
            DraritoSDKManager.Singleton.DraritoSDK.LoginCallback(json);

        }

        private void CheckLoginType(LoginBack loginBack)
        {
           m_CheckLoginTypeWnd.SetActive(true);
        }

        private void OnClickButtonMissPassWord(GameObject go)
        {
            m_LoginWnd.SetActive(false);
            m_MissPasswordWnd.SetActive(true);
        }



        private void OnClickButtonGuestLogin(GameObject go)
        {
            // Errors from a guest login go to the SDK manager's PcGenericReturn, not to this
            // window's handlers.
            DraritoSdkMsg.CreateInstance().GuestLogin(PcGuestBind, DraritoSDKManager.Singleton.PcGenericReturn);
        }

        /// <summary>
        /// Stores the guest result so the bind window's Back and Close buttons can replay it later.
        /// Only an unbound guest (BindType None) switches to the bind-account subwindow; otherwise
        /// the windows stay as they are.
        /// </summary>
        public void PcGuestBind(GuestLoginBack guestLoginBack)
        {
            if (guestLoginBack == null)
            {
                return;
            }
            DraritoSDKManager.setGuestLoginBackInfo(guestLoginBack);

            if (guestLoginBack.BindType == (int)BindTypeEnum.None)
            {
                m_LoginWnd.SetActive(false);
                m_BindAccount.SetActive(true);
            }
        }

        private void OnclickButtonGoBack(GameObject go)
        {
            Close();
        }

        private void ThirdLoginBack(LoginBack loginBack)
        {
        }
        /// <summary>
        /// Shows the server message and makes sure the login subwindow is visible so the user can
        /// try again.
        /// </summary>
        public void GenericReturn(GenericReturn genericReturn)
        {
            UIMessageMgr.ShowMessageTips(genericReturn.Message);
            m_LoginWnd.SetActive(true);
        }

        //检测账号是否规范
        public static bool CheckAccount(string str)
        {
            // Accepts any string of at least 6 characters that CommonFunc.HasChinese finds free of
            // Chinese characters. On failure it shows one tip for the first rule broken and
            // returns false. For example, "" gets the empty tip, "abc" gets the length tip, and
            // "abcdef" passes.
            string strCheck = "";
            //如果长度大于0
            if (str.Length > 0)
            {
                //长度不小于6
                if (str.Length >= 6)
                {
                    //检测账号是否含有中文字符
                    if (!CommonFunc.HasChinese(str))
                    {
                        return true;
                    }
                    else
                    {
                        strCheck = Localization.Get("帐号含有中文字符");
                    }
                }
                //长度小于6
                else
                {
                    strCheck = Localization.Get("帐号不能少于6位");
                }

            }
            else
            {
                strCheck = Localization.Get("账号不能为空");
            }
            UIMessageMgr.ShowMessageTipsById(strCheck);
            return false;

        }
        //检测密码是否规范
        public static bool CheckPassword(string str)
        {
            // Applies the same three rules as CheckAccount (non-empty, at least 6 characters, no
            // Chinese characters), with password-specific tips. Any other 6+ character string
            // passes.
            string strCheck = "";
            //如果长度大于0
            if (str.Length > 0)
            {
                //长度不小于6
                if (str.Length >= 6)
                {
                    //检测密码是否含有中文字符
                    if (!CommonFunc.HasChinese(str))
                    {
                        return true;
                    }
                    else
                    {
                        strCheck = Localization.Get("密码只能包含字母和数字");
                    }
                }
                //长度小于6
                else
                {
                    strCheck = Localization.Get("密码不能少于6位");
                }

            }
            else
            {
                strCheck = Localization.Get("密码不能为空");
            }
            UIMessageMgr.ShowMessageTipsById(strCheck);
            return false;

        }


        /// <summary>
        /// Error callback for both manual and automatic login; it shows the server message and
        /// reshows the login subwindow.
        /// </summary>
        public void GenericReturnBack(GenericReturn genericReturn)
        {
            UIMessageMgr.ShowMessageTips(genericReturn.Message);
            m_LoginWnd.SetActive(true);
        }


        private static void ExceptionCatch(string log)
        {
            Debug.LogError(string.Format("ExceptionCatch :{0}", log));
        }
    }
}
