/*
 * Handles the PC form that binds a guest session to a named account. After the entered account and
 * password pass UI_LoginWnd_PC's checks and both password fields match, it asks the SDK to bind.
 * On success it logs in with the same inputs, and BindCallback then stores the LoginBack and saves
 * the credentials through ClientLogin. It then opens the check-login-type window when no bind type
 * is set, or hands a JSON login result to the SDK. Back and Close hide the guest and bind windows
 * and replay the stored guest login result through DraritoSDKManager.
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
    public class UI_BindAccount_PC : MonoBehaviour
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
        public GameObject m_BtnBind;
        [SerializeField]
        public GameObject m_GuestLoginWnd;
        [SerializeField]
        public GameObject m_BindWnd;
        [SerializeField]
        public GameObject m_LoginWnd;
        [SerializeField]
        private GameObject m_CheckLoginTypeWnd;


        void Awake()
        {
            UIEventListener.Get(m_Back).onClick = ClickBtnBack;
            UIEventListener.Get(m_Close).onClick = ClickBtnClose;
            UIEventListener.Get(m_BtnBind).onClick = ClickBtnBtnBind;
        }
        private void ClickBtnBack(GameObject go)
        {
            m_GuestLoginWnd.SetActive(false);
            m_BindWnd.SetActive(false);
            GuestLoginBack guestLoginback = DraritoSDKManager.getGuestLoginBackInfo();     ///游客登录返回
            DraritoSDKManager.Singleton.PcGuestLoginBack(guestLoginback);
        }
        /// <summary>
        /// Same steps as ClickBtnBack, so both buttons leave the form the same way.
        /// </summary>
        private void ClickBtnClose(GameObject go)
        {
            m_GuestLoginWnd.SetActive(false);
            m_BindWnd.SetActive(false);
            GuestLoginBack guestLoginback = DraritoSDKManager.getGuestLoginBackInfo();     ///游客登录返回
            DraritoSDKManager.Singleton.PcGuestLoginBack(guestLoginback);
        }
        private void ClickBtnBtnBind(GameObject go)
        {
            // Each check shows its own tip when it fails, and && skips the password check once the
            // account check fails. string.Compare returning 0 means the two password entries
            // compare equal under the current culture.
            if (UI_LoginWnd_PC.CheckAccount(m_Account.value) && UI_LoginWnd_PC.CheckPassword(m_Password.value))
            {
                string pwd1 = m_Password.value;
                string pwd2 = m_PasswordAgain.value;
                if(string.Compare(pwd1,pwd2) == 0)
                {
                    DraritoSdkMsg.CreateInstance().BindAccount(m_Account.value, m_Password.value, GuestBindAccountCallback, GenericReturn);

                }

            }

        }

        /// <summary>
        /// The login reads the current input field values, so those inputs must still hold the
        /// bound credentials when this callback runs.
        /// </summary>
        private void GuestBindAccountCallback(GuestBindAccountBack callback)
        {
            // PC端绑定账号成功自动登录一次，避免绑定账户后，出现没保存账户密码的bug
            DraritoSdkMsg.CreateInstance().Login(m_Account.value, m_Password.value, BindCallback, GenericReturn);
        }

        /// <summary>
        /// A null result ends the flow with every window left as it was.
        /// </summary>
        private void BindCallback(LoginBack callback)
        {
            if (callback == null)
            {
                return;
            }
            m_GuestLoginWnd.SetActive(false);
            m_BindWnd.SetActive(false);
            // GetComponentInParent checks the object itself first, and every GameObject has a
            // Transform, so obj is this component's own GameObject. It is hidden only in the
            // branch that completes login.
            GameObject obj = this.GetComponentInParent<Transform>().gameObject;
            UIMessageMgr.ShowMessageTips(Localization.Get("绑定账号成功"));
            // Built before the branch but serialized only when a bind type is already set;
            // channelid is the same fixed value used by the other PC login paths.
            DraritoSDKLoginRes draritoSDKLoginRes = new DraritoSDKLoginRes
            {
                cuid = callback.UId,
                cuname = callback.UserName,
                channelid = "20",
                token = callback.Token,
            };
            DraritoSDKManager.setLoginBack(callback);  //绑定账户后需要保存LoginBack的bindType值，不然下方检查有问题

            // 输入账号密码登录一下，保存账号信息
            CSingleton<ClientLogin>.Singleton.SavePcAccount(m_Account.value, m_Password.value);

            // The PC client sends idfa and email as empty strings.
            draritoSDKLoginRes.idfa = "";
            draritoSDKLoginRes.email = "";
            //绑定账户检查需要补全的操作
            if (callback.BindType == (int)BindTypeEnum.None)
            {
                Debug.Log("callback.BindType:" + callback.BindType);
                m_CheckLoginTypeWnd.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
                string json = JsonUtility.ToJson(draritoSDKLoginRes);
                DraritoSDKManager.Singleton.DraritoSDK.LoginCallback(json);
            }
        }

        /// <summary>
        /// Opens the check-login-type window regardless of the passed result.
        /// </summary>
        private void CheckLoginType(LoginBack loginBack)
        {
            m_CheckLoginTypeWnd.SetActive(true);
        }

        /// <summary>
        /// Error callback for both the bind request and the follow-up login; it shows the server
        /// message as a tip and changes no windows.
        /// </summary>
        private void GenericReturn(GenericReturn genericReturn)
        {
            UIMessageMgr.ShowMessageTips(genericReturn.Message);
        }


    }


}
