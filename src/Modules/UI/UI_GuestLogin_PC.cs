/*
 * Handles a guest prompt with two buttons. Cancel starts a guest login through the SDK, and bind
 * swaps the guest window for the bind-ID window. After a guest login returns, it logs the result,
 * shows a success tip and reopens the guest window if the bind type in ClientLogin's stored login
 * info is None. SDK errors are only logged.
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
    public class UI_GuestLogin_PC : MonoBehaviour
    {
        [SerializeField]
        public GameObject guestLoginWnd;
        [SerializeField]
        public GameObject bindDraritoIdWnd;
        [SerializeField]
        public GameObject bindAccountWnd;
        void Awake()
        {
            UIEventListener.Get(m_BtnCancle).onClick = ClickBtnCancle;
            UIEventListener.Get(m_BtnBind).onClick = ClickBtnBind;
        }


        [SerializeField]
        public GameObject m_BtnCancle;
        private void ClickBtnCancle(GameObject go)
        {
            DraritoSdkMsg.CreateInstance().GuestLogin(GuestLoginBack, GenericReturnBack);
        }

        private void GuestLoginBack(GuestLoginBack guestLoginBack)
        {
            Debug.LogError(string.Format("GuestLoginBack :{0}", JsonUtility.ToJson(guestLoginBack)));

            // Reads the bind type from ClientLogin's stored LoginBack, not from the guestLoginBack
            // argument, so the result depends on what ClientLogin holds when this callback runs.
            int bindType = CSingleton<ClientLogin>.Singleton.LoginInfo.LoginBack.BindType;

            UIMessageMgr.ShowMessageTips(Localization.Get("登录成功"));
            //游客登录未绑定状态进行绑定账号操作

            if (bindType == (int)BindTypeEnum.None)
            {
                guestLoginWnd.SetActive(true);
            }
        }

      

        [SerializeField]
        public GameObject m_BtnBind;
        //移动端游客绑定调用的UI界面
        private void ClickBtnBind(GameObject go)
        {
            bindDraritoIdWnd.SetActive(true);
            guestLoginWnd.SetActive(false);
        }


        public static void GenericReturnBack(GenericReturn genericReturn)
        {
            Debug.LogError(string.Format("GenericReturnBack :{0}", JsonUtility.ToJson(genericReturn)));
        }


    }


}
