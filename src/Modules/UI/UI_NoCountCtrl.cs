/*
 * Runs the no-account panel. The register and back buttons broadcast login state changes to
 * UI_LoginWnd. Login connects to the server selected in ClientServer, checks the typed account and
 * password with UI_LoginWnd's static rules, and only then sends the login.
 */
using UnityEngine;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityGMClient;
namespace Modules.UI
{
    public class UI_NoCountCtrl : MonoBehaviour
    {
        #region 界面对象
        [SerializeField]
        private GameObject m_ButtonRegist;
        [SerializeField]
        private GameObject m_ButtonLogin;
        [SerializeField]
        private GameObject m_ButtonBack;
        [SerializeField]
        private UIInput m_InputCount;
        [SerializeField]
        private UIInput m_InputPassword;
        #endregion

        #region MonoBehaviour
        void Start()
        {
            UIEventListener.Get(m_ButtonRegist).onClick = ClickBtnRegist;
            UIEventListener.Get(m_ButtonLogin).onClick = ClickBtnLogin;
            UIEventListener.Get(m_ButtonBack).onClick = ClickBtnBack;
        }
        #endregion

        #region 按钮响应 
        // 注册按钮
        void ClickBtnRegist(GameObject _go)
        {
            Messenger<LoginWndState>.Broadcast(BaseEvent.OnLoginStateChange, LoginWndState.Regist);
        }
        // 返回主界面
        void ClickBtnBack(GameObject _go)
        {
            Messenger<LoginWndState>.Broadcast(BaseEvent.OnLoginStateChange, LoginWndState.Main);
        }
        // 登陆按钮
        void ClickBtnLogin(GameObject _go)
        {
            ServerData sd = CSingleton<ClientServer>.Singleton.GetSelectServer();
            BeginLogin(sd);
        }

        void BeginLogin(ServerData _sd)
        {
            // The callback removes this listener, so it handles a single connect reply.
            Messenger<GameMsg_Connect>.AddListener(BaseEvent.OnConnectRes, OnConnentCallBack);
            CSingleton<ClientConnent>.Singleton.Connect(_sd.ip, _sd.port);
            DraritoSDKManager.Singleton.SetBillServer(_sd.bserver);
        }

        // 连接服务器返回
        void OnConnentCallBack(GameMsg_Connect msg)
        {
            Messenger<GameMsg_Connect>.RemoveListener(BaseEvent.OnConnectRes, OnConnentCallBack);
            Debug.LogWarning("Server Connent Succeed: " + msg.m_bSucceed);
            // A failed connection is only logged, and the player sees nothing.
            if (msg.m_bSucceed)
            {
                string userName = m_InputCount.value;
                string password = m_InputPassword.value;
                // The password is checked only after the account passes, so at most one tip shows.
                if (UI_LoginWnd.CheckAccount(userName))
                {
                    if (UI_LoginWnd.CheckPassword(password))
                    {
                        CSingleton<ClientLogin>.Singleton.DraritoLogin(userName, password);
                    }
                    // The wait indicator is hidden whenever the account passes, even if the
                    // password fails and no login is sent.
                    UIMessageMgr.ShowMsgWait(false);
                }
            }
        }
        #endregion
    }
}
