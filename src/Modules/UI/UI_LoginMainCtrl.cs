/*
 * Drives the login main panel: the start, server-select, account and notice buttons, plus a
 * privacy-consent toggle whose controls start hidden. Starting requires the toggle to be on. Its
 * value is saved to PlayerPrefs on each start press and restored in Awake when
 * GameDefine.IsAuditToggleChoose is set. A start press then either broadcasts a login-state change
 * or runs CheckCanLogin, which re-fetches the server list when the selected server refuses logins
 * and broadcasts OnLoginClick once it accepts. With GameDefine.IsOpenEnterGame set and a single
 * server, Start waits for the notice window, closes it and presses start on its own.
 */
using UnityEngine;
using System.Collections;
using Common;
using Common.Messenger;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;
using UnityEngine.Networking;
using ClientData;
using SysMsg;

namespace Modules.UI
{
    public class UI_LoginMainCtrl : MonoBehaviour
    {

        public GameObject button_Begin;
        public GameObject button_SelcetServer;
        public GameObject button_SDKCount;
        public GameObject button_RepairClient;
        public UIToggle privacyToggle;
        public GameObject privacyText;
        public GameObject privacyText2;
        public GameObject privacyAgree;
        public GameObject privacyAnd;
        public GameObject privacyNotice;

        public UILabel label_ServerName;
        public UISprite sprite_ServerStatus;

        public GameObject node_AnchorLeftTop;
        public GameObject node_AnchorBottom;

        public GameObject button_Notice;

        /// <summary>
        /// PlayerPrefs key for the consent toggle, stored as 1 for checked and 0 for unchecked.
        /// </summary>
        private const string privacyTogValue = "privacyTogValue";

        private void Awake()
        {
            RegistMessage();
            var _privacyEnable = false;
            privacyToggle.gameObject.SetActive(_privacyEnable);
            privacyText.SetActive(_privacyEnable);
            privacyText2.SetActive(_privacyEnable);
            privacyAgree.SetActive(_privacyEnable);
            privacyAnd.SetActive(_privacyEnable);
            if (GameDefine.IsAuditToggleChoose)
            {//修复（ 首次安装游戏，进入游戏页面，条例选项，退出游戏，再次进入游戏，条例选项未勾选）
                // A missing key reads as 0, so on a fresh install the toggle starts unchecked.
                privacyToggle.value = (PlayerPrefs.GetInt(privacyTogValue, 0) == 0) ? false : true;
            }
            else
            {
                privacyToggle.value = true;
            }
            UIEventListener.Get(privacyAgree).onClick = OnClickPrivacyAgree;
            UIEventListener.Get(privacyText).onClick = OnClickService;
            UIEventListener.Get(privacyText2).onClick = OnClickPrivacy;

            // With GameConfig.OpenDraritoSDK set, both button anchors are hidden.
            var _state = !GameConfig.OpenDraritoSDK;//（ 二合一SDK，隐藏开始游戏）
            SetButtonState(_state);
        }

        /// <summary>
        /// Sizes each privacy label's collider to its label and shifts its center by half the
        /// width, so the privacyText and privacyAgree boxes extend left of the pivot and the
        /// privacyText2 box extends right. Width is an integer, so the half is truncated; for
        /// example, 151 gives an offset of 75.
        /// </summary>
        private void InitPrivacyBoxColl()
        {
            var _boxPri = privacyText.GetComponent<BoxCollider>();
            var _boxSer = privacyText2.GetComponent<BoxCollider>();
            var _boxAgr = privacyAgree.GetComponent<BoxCollider>();
            var _priLabel = privacyText.GetComponent<UILabel>();
            var _serLabel = privacyText2.GetComponent<UILabel>();
            var _argLabel = privacyAgree.GetComponent<UILabel>();

            _boxPri.size = new Vector3(_priLabel.width, _priLabel.height);
            _boxPri.center = new Vector3(-_priLabel.width / 2, 0);
            _boxSer.size = new Vector3(_serLabel.width, _serLabel.height);
            _boxSer.center = new Vector3(_serLabel.width / 2, 0);
            _boxAgr.size = new Vector3(_argLabel.width, _argLabel.height);
            _boxAgr.center = new Vector3(-_argLabel.width / 2, 0);
        }

        public void SetButtonState(bool state)
        {
            NGUITools.SetActive(node_AnchorLeftTop, state);
            NGUITools.SetActive(node_AnchorBottom, state);
        }

        void OnEnable()
        {
            ServerData _sd = CSingleton<ClientServer>.Singleton.GetSelectServer();
            // With no server selected, the label and status color keep their previous values.
            if (_sd != null)
            {
                label_ServerName.text = _sd.name;
                sprite_ServerStatus.color = CommonFunc.GetServerColor(_sd.serverStatus);
            }
        }
        void Start()
        {
            if (GameDefine.IsOpenEnterGame)
            {
                // The automatic start runs only when exactly one server is listed.
                if (CSingleton<ClientServer>.Singleton.GetServerData().Count == 1)
                {
                    UIMessageMgr.HideMessageBoxImmediate();
                    StartCoroutine(WaitHideWnd());
                }
            }

            // This is called by name after 0.1 seconds, so renaming InitPrivacyBoxColl silently
            // stops the collider sizing.
            Invoke("InitPrivacyBoxColl", 0.1f);
        }

        /// <summary>
        /// Polls once per frame until the notice window exists and reports IsShow, then closes it
        /// and calls BeginClick with no sender, which BeginClick never reads.
        /// </summary>
        IEnumerator WaitHideWnd()
        {
            UIWndBase wnd = UIManager.GetUIWnd(UIFlag.ui_notice_new);
            while (wnd == null)
            {
                wnd = UIManager.GetUIWnd(UIFlag.ui_notice_new);
                yield return null;
            }
            var notice = wnd as UI_NoticeWnd_New;
            while (!notice.IsShow)
            {
                yield return null;
            }
            notice.CloseClick();

            BeginClick(null);

        }


        private void RegistMessage()
        {
            UIEventListener.Get(button_Begin).onClick = BeginClick;
            UIEventListener.Get(button_SelcetServer).onClick = SelectServerClick;
            UIEventListener.Get(button_SDKCount).onClick = ShowSDKCountPanel;
            UIEventListener.Get(button_Notice).onClick = ShowNotice;
        }

        /// <summary>
        /// Under the SDK this flags an account change and logs out; otherwise it broadcasts the
        /// ChangeCount login state.
        /// </summary>
        private void ShowSDKCountPanel(GameObject go)
        {
            if (GameConfig.OpenDraritoSDK)
            {
                DraritoSDKManager.Singleton.isChangeAccount = true;
                DraritoSDKManager.Singleton.Logout();
            }
            else
            {
                Messenger<LoginWndState>.Broadcast("OnLoginStateChange", LoginWndState.ChangeCount);
            }
        }
        private void ShowNotice(GameObject go)
        {
            UI_NoticeWnd_New.Create();
        }

        /// <summary>
        /// The toggle value is saved before it is checked, so an unchecked state also persists. If
        /// unchecked, the reminder animation plays. Under the SDK the server check runs directly;
        /// otherwise a saved account is needed first, or the NoCount login state is broadcast.
        /// </summary>
        public void BeginClick(GameObject go)
        {
            PlayerPrefs.SetInt(privacyTogValue, privacyToggle.value ? 1 : 0);
            if (!privacyToggle.value)
            {
                StartCoroutine(NotifyPrivacyAni());
            }
            else
            {
                if (GameConfig.OpenDraritoSDK)
                {
                    CheckCanLogin();
                }
                else
                {
                    if (CSingleton<ClientLogin>.Singleton.GetSavedAccount() == null)
                    {
                        Messenger<LoginWndState>.Broadcast("OnLoginStateChange", LoginWndState.NoCount);
                    }
                    else
                    {
                        CheckCanLogin();
                    }
                }        
            }
        }

        /// <summary>
        /// Shows or hides the toggle and its four texts together; the reminder notice is not
        /// affected.
        /// </summary>
        public void SetPrivacyActive(bool active)
        {
            privacyToggle.gameObject.SetActive(active);
            privacyText.SetActive(active);
            privacyText2.SetActive(active);
            privacyAgree.SetActive(active);
            privacyAnd.SetActive(active);
        }

        /// <summary>
        /// Clicking the agree text flips the toggle.
        /// </summary>
        private void OnClickPrivacyAgree(GameObject go)
        {
            privacyToggle.value = !privacyToggle.value;
        }

        private void OnClickPrivacy(GameObject go)
        {
            privacyJumpWeb();
        }

        /// <summary>
        /// As wired in Awake, privacyText opens this page and privacyText2 opens the one in
        /// privacyJumpWeb.
        /// </summary>
        private void OnClickService(GameObject go)
        {
            Application.OpenURL("http://www.game.example/en/policy.html"); 
        }

        private void privacyJumpWeb()
        {
            Application.OpenURL("http://cdn.game.example/asset/sdkapi/Instructions.html");
        }

        /// <summary>
        /// Shows the notice and pulses the toggle four times, 0.2 seconds up to double size and 0.2
        /// seconds back, for about 1.6 seconds before the notice hides.
        /// </summary>
        private IEnumerator NotifyPrivacyAni()
        {
            privacyNotice.SetActive(true);
            for (int i = 0; i < 4; ++i)
            {
                TweenScale.Begin(privacyToggle.gameObject, 0.2f, new Vector3(2, 2, 2));
                yield return new WaitForSeconds(0.2f);
                TweenScale.Begin(privacyToggle.gameObject, 0.2f, Vector3.one);
                yield return new WaitForSeconds(0.2f);
            }
            privacyNotice.SetActive(false);
        }

        /// <summary>
        /// Broadcasts OnLoginClick with the selected server when it accepts logins. Otherwise it
        /// shows the wait indicator, downloads the server list from the package info's server and
        /// asset path, and replaces the server data with its "server" field. It then checks the
        /// selection again and shows the maintenance message if logins are still refused.
        /// </summary>
        static void CheckCanLogin()
        {
            ServerData _sd = CSingleton<ClientServer>.Singleton.GetSelectServer();
            if (!CSingleton<ClientServer>.Singleton.CanLogin(_sd))
            {
                UIMessageMgr.ShowMsgWait(true);
                //说是维护中可能服务器状态刷新了 再次拉取
                PackageInfo _p = PackageConfig.Singleton.GetPackageInfo();
                WebServer.instance.GetDataByUrl(_p.TxtFtpServer + _p.assetPath,
                    (_data) =>
                    {
                        string _jsonSers = SimpleJSON.JSON.Parse(_data.downloadHandler.text)["server"].ToString();
                        UIMessageMgr.ShowMsgWait(false);
                        CSingleton<ClientServer>.Singleton.UpdateData(_jsonSers);

                        _sd = CSingleton<ClientServer>.Singleton.GetSelectServer();
                        if (!CSingleton<ClientServer>.Singleton.CanLogin(_sd))
                        {
                            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("服务器维护中,请稍后再试!"));
                        }
                        else
                        {
                            Messenger<ServerData>.Broadcast("OnLoginClick", _sd);
                        }
                    });


            }
            else
            {
                Messenger<ServerData>.Broadcast("OnLoginClick", _sd);
            }
        }


        private void SelectServerClick(GameObject go)
        {
            // Broadcasts the ChangeServer login state.
            Messenger<LoginWndState>.Broadcast("OnLoginStateChange", LoginWndState.ChangeServer);
        }

    }
}
