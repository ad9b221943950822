/*
 * Drives the prompt shown after login when the account has no bind type. One button opens the
 * security binding window; the other skips binding and completes login. Skipping rebuilds the
 * login result from the LoginBack stored in DraritoSDKManager and passes it to the SDK's
 * LoginCallback as JSON. The bind and register callbacks store a LoginBack before they activate
 * their check-login-type window.
 */
using ClientData;
using ClientNetwork;
using UnityEngine;
using static Drarito.Sdk;
using UnityEngine.UI;
using GMProto;



namespace Modules.UI
{
    public class UI_CheckLoginType_PC : MonoBehaviour
    {

        [SerializeField]
        public GameObject m_GotoBind;
        [SerializeField]
        public GameObject m_NotBind;
        [SerializeField]
        public GameObject ThisWnd;
        [SerializeField]
        public GameObject BindSecretWnd;

        #region 修改登录之后，推送密保绑定
        void Awake()
        {

        }

        void Start()
        {
            UIEventListener.Get(m_GotoBind).onClick = ClickBtnGotoBind;
            UIEventListener.Get(m_NotBind).onClick = ClickBtnNotBind;
        }

        void OnEnable()
        {

        }

        private void ClickBtnGotoBind(GameObject go)
        {
            BindSecretWnd.SetActive(true);
            ThisWnd.SetActive(false);
        }

        private void ClickBtnNotBind(GameObject go)
        {
            ThisWnd.SetActive(false);
            // The LoginBack stored by DraritoSDKManager.setLoginBack; the login result below
            // copies its user ID, user name and token.
            LoginBack loginBack = DraritoSDKManager.getLoginBack();
            DraritoSDKLoginRes draritoSDKLoginRes = new DraritoSDKLoginRes
            {
                cuid = loginBack.UId,
                cuname = loginBack.UserName,
                channelid = "20",
                token = loginBack.Token,
            };
            DraritoSDKManager.setLoginBack(loginBack);
            // idfa is sent as an empty string, and channelid uses the same fixed value as the
            // other PC login paths.
            draritoSDKLoginRes.idfa = "";
            string json = JsonUtility.ToJson(draritoSDKLoginRes);
            DraritoSDKManager.Singleton.DraritoSDK.LoginCallback(json);
        }
        #endregion 修改登录之后，推送密保绑定
    }



}
