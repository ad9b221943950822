/*
 * Runs the login screen and the world loading that follows it. Broadcasts on OnLoginStateChange
 * pick which panel is visible. The login and register buttons each add a one-shot OnConnectRes
 * listener before connecting to the selected server, and the login or create-account request is
 * sent from that callback. After OnCreateRoleSuc, the Loading coroutine waits for the world map,
 * the login, the role info and the world window. The progress bar's onFinish then shows those
 * windows, destroys this one and broadcasts FinishLoading, which ends the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityGMClient;
using Common;
using MapAsync;
using Analysis;
using UYooAsset;
namespace Modules.UI
{
    /// <summary>
    /// The static CheckAccount and CheckPassword are also used by UI_NoCountCtrl, so their rules
    /// and tips apply to both login panels.
    /// </summary>
    public sealed class UI_LoginWnd : UIWndBase
    {
        #region 界面对象
        [SerializeField]
        private GameObject m_NoCountWnd;                         //无账号界面父节点
        [SerializeField]
        private GameObject m_LoginWnd;                         //登陆界面父节点
        [SerializeField]
        private GameObject m_RegisterWnd;                      //注册界面父节点
        [SerializeField]
        private GameObject m_LoginMain;                      //登陆主界面
        [SerializeField]
        private GameObject m_ChangServerWnd;                 //区服切换界面
        [SerializeField]
        private GameObject m_BtnPlay;                       // 开始游戏
        [SerializeField]
        private GameObject m_BtnDraritoLogin;                  //有牛登陆按钮
        [SerializeField]
        private GameObject m_BtnLogin;                      //登陆按钮
        [SerializeField]
        private GameObject m_BtnRegister;                  //注册按钮
        [SerializeField]
        private GameObject m_BtnGoBackMain;               //回到主界面按钮
        [SerializeField]
        private UIInput m_InputLoginAccount;               //登陆账户输入框
        [SerializeField]
        private UIInput m_InputLoginPassword;             //登陆密码输入框
        [SerializeField]
        private GameObject m_BtnRegConfirm;               //注册界面确认按钮
        [SerializeField]
        private GameObject m_BtnGoBackLogin;              //注册界面返回按钮
        [SerializeField]
        private UIInput m_InputRegAccount;                //注册账户输入框
        [SerializeField]
        private  UIInput m_InputRegPassword;             //注册密码输入框
        [SerializeField]
        private UIToggle m_CheckBoxReg;                  //注册界面确认勾选框
        [SerializeField]	
        private UILabel m_LabelVersion;                  //版本标签
        [SerializeField]
        private UILabel m_LabelAssetVersion;               //资源版本标签
        [SerializeField]
        private GameObject m_btnRepairClient;             //修复

        [SerializeField]
        private GameObject m_ageWaringObj;		//合规年龄说明

        //载入UI 各种
        [SerializeField]
        UI_ProgressBar m_ProgressBar;
        /// <summary>
        /// Update rewrites this text every frame while m_BeginLoading is set.
        /// </summary>
        [SerializeField]
        UILabel m_LblLoad;
        // 按钮组
        [SerializeField]
        GameObject m_Anniu;
        //Logo图片 
        [SerializeField]
        GameObject LogoGF;
        [SerializeField]
        GameObject LogoVN;
        [SerializeField]
        GameObject LogoTG;
        [SerializeField]
        GameObject LogoYN;
        [SerializeField]
        GameObject LogoXM2;
        [SerializeField]
        GameObject LogoHM;
        [SerializeField]
        GameObject LogoCB;
        [SerializeField]
        GameObject LogoSK;
        [SerializeField]
        GameObject LogoEA;
        [SerializeField]
        GameObject LogoJP;
        #endregion

        #region 数据定义
        const string utilShaderName = "_MainTex";
        /// <summary>
        /// OnHideWnd destroys and clears this item when it is set.
        /// </summary>
        private ImageAssetItem m_BGElem = null;
        /// <summary>
        /// Set at the start of Loading and cleared in OnEndLoading. While it is true, Update
        /// mirrors the slider value into m_LblLoad.
        /// </summary>
        private bool m_BeginLoading = false;
        /// <summary>
        /// Set by OnLoadWorldFinishLoading when FinishLoading is broadcast. The last wait in
        /// Loading spins on it.
        /// </summary>
        private bool m_WasLoadingFinish = false;
        /// <summary>
        /// Set by OnLoadWorldMapFinish and reset to false in Loading before the world map model
        /// loads.
        /// </summary>
        private bool m_WasLoadWorldMapFinish = false;
        /// <summary>
        /// Loading hides both windows as soon as they exist. OnEndLoading shows them again, so it
        /// needs both to be assigned first.
        /// </summary>
        private UIWndBase m_WorldMapWnd;
        private UIWndBase m_WorldWnd;
        private bool isLoadFinish = false;
        /// <summary>
        /// Taken from m_LoginMain in InitWndOnAwake. RefreshLoginBtnState and OnLoginStateChange
        /// call it without a null check, so m_LoginMain must carry a UI_LoginMainCtrl.
        /// </summary>
        private UI_LoginMainCtrl loginMainCtrl;
        #endregion

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_login;
        }

        #region 初始化
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            //打开UIFX
            transform.Find("UIFX_Denglu/GameObject").gameObject.SetActive(true);

            // The progress bar calls OnEndLoading when it finishes, which is how the loading
            // sequence hands control back to this window.
            m_ProgressBar.onFinish = OnEndLoading;

            // Each handler is assigned, not added, so it replaces any earlier click handler on
            // that button.
            UIEventListener.Get(m_BtnDraritoLogin).onClick = ClickBtnDraritoLogin;
            UIEventListener.Get(m_BtnRegister).onClick = ClickBtnRegister;
            UIEventListener.Get(m_BtnLogin).onClick = ClickBtnLogin;
            UIEventListener.Get(m_BtnGoBackMain).onClick = ClickBtnGoBackMain;
            UIEventListener.Get(m_BtnGoBackLogin).onClick = ClickBtnGoBackLogin;
            UIEventListener.Get(m_BtnRegConfirm).onClick = ClickBtnRegConfirm;
            UIEventListener.Get(m_btnRepairClient).onClick = OnClickRepairClient;



            // The controller is fetched only once. The login buttons start visible only when the
            // Drarito SDK is off; with it on, OnReadShow runs the SDK login instead.
            if (null == loginMainCtrl && null != m_LoginMain)
            {
                loginMainCtrl = m_LoginMain.GetComponent<UI_LoginMainCtrl>();
                RefreshLoginBtnState(!GameConfig.OpenDraritoSDK);
            }
            // The top-left and bottom-right anchors get SafeArea components for the left and right
            // edges respectively.
            SafeArea.AddComponent(transform.Find("Panel_2/UI_LoginMainCtrl/Anchor_TopLeft"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("AnchorButtomRight"), ESafeArea.Right);
        }
        #endregion

        #region 消息处理
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // OnLoginStateChange is the one switch for which panel shows. This window and the
            // child controllers all reach it through this broadcast.
            Messenger<LoginWndState>.AddListener(BaseEvent.OnLoginStateChange, OnLoginStateChange);
            Messenger<uint>.AddListener(BaseEvent.OnLoginRes, LoginResultHandle);
            Messenger<bool, string>.AddListener(BaseEvent.OnCreateAccountRes, CreateAccountResultHandle);

            Messenger.AddListener(BaseEvent.OnCreateRoleSuc, CanEnterHandle);
            Messenger.AddListener(BaseEvent.OnRequireCreateRole, RequireCreateRole);
            // OnLoginClick lets another panel start the same connect-then-login flow as the login
            // button, with a ServerData of its own.
            Messenger<ServerData>.AddListener(BaseEvent.OnLoginClick, BeginLogin);
            Messenger<bool>.AddListener(BaseEvent.RefreshLoginButtonState, RefreshLoginBtnState);
        }

        /// <summary>
        /// Mirrors RegisterMessage one for one, so no handler of this window stays registered after
        /// it is removed.
        /// </summary>
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<LoginWndState>.RemoveListener(BaseEvent.OnLoginStateChange, OnLoginStateChange);
            Messenger<uint>.RemoveListener(BaseEvent.OnLoginRes, LoginResultHandle);
            Messenger<bool, string>.RemoveListener(BaseEvent.OnCreateAccountRes, CreateAccountResultHandle);

            Messenger.RemoveListener(BaseEvent.OnCreateRoleSuc, CanEnterHandle);
            Messenger.RemoveListener(BaseEvent.OnRequireCreateRole, RequireCreateRole);
            Messenger<ServerData>.RemoveListener(BaseEvent.OnLoginClick, BeginLogin);
            Messenger<bool>.RemoveListener(BaseEvent.RefreshLoginButtonState, RefreshLoginBtnState);
        }
        #endregion

        #region OnShow处理 包括入场动画
        /// <summary>
        /// Kept from OnShowWnd so that OnHideWnd stops and deletes the same clip.
        /// </summary>
        private string bgmName = "";
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ReadyShow stays false until ShowUIAsync has filled the inputs and, one frame later,
            // the version labels.
            ReadyShow = false;

            // The BGM clip name comes from system config entry 216.
            bgmName = Config_t_system_config.Singleton.GetConfig(216).f_value;
            UICoroutine.uiCoroutine.StartCoroutine(ShowUIAsync());
            AudioManager.PlayAudio(bgmName, eAudioChannel.BGM);
            AudioManager.GetAudioSource(eAudioChannel.BGM).loop = true;

            BillboardUI bl = AppInterface.GUIModule.BillboardUI;
            InitLogo();
            ShowLogo();
        }

        private IEnumerator ShowUIAsync()
        {
            // The window always starts on the main panel, with the login and register panels
            // hidden, whatever state it was left in.
            m_LoginWnd.SetActive(false);
            m_RegisterWnd.SetActive(false);
            m_LoginMain.SetActive(true);

            // A saved account pre-fills both login inputs. With none, the inputs keep their
            // current values.
            var account = CSingleton<ClientLogin>.Singleton.GetSavedAccount();
            if (account != null)
            {
                m_InputLoginAccount.value = account.name;
                m_InputLoginPassword.value = account.password;
            }
            yield return null;

            // Each version label is optional in the prefab and is filled only when assigned.
            if (m_LabelVersion != null)
            {
                m_LabelVersion.text = Localization.Get("版本:") + Application.version;
            }
            if (m_LabelAssetVersion != null)
            {
                m_LabelAssetVersion.text = string.Format(Localization.Get("资源版本:{0}"), Main.commonVersion);
            }
            ReadyShow = true;
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            // With the SDK on, the SDK login runs inside the callback of the Android permission
            // check.
            if (GameConfig.OpenDraritoSDK)
            {
                DraritoSDKManager.Singleton.CheckPermissionToAndroid(GameConfig.Permissions.createGame, () =>
                {
                    DraritoSDKManager.Singleton.Login();
                });
            }

            LoadDllUI.Hide();
        }

        /// <summary>
        /// true shows the login buttons, the button group and the privacy element; false hides
        /// them. Called at awake and on RefreshLoginButtonState broadcasts.
        /// </summary>
        void RefreshLoginBtnState(bool state)
        {
            if (null != m_LoginMain)
            {
                loginMainCtrl.SetButtonState(state);

                m_Anniu.SetActive(state);
                loginMainCtrl.SetPrivacyActive(state);

            }
        }
        #endregion

        #region OnHide
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_BGElem != null)
            {
                m_BGElem.Destroy();
                m_BGElem = null;
            }
            // Stops and unloads the login BGM and turns looping off again, undoing what OnShowWnd
            // set up.
            AudioManager.Stop(eAudioChannel.BGM);
            AudioManager.DeleteAudio(bgmName);
            AudioManager.GetAudioSource(eAudioChannel.BGM).loop = false;
        }
        #endregion

        #region 按钮响应
        // 点击有牛按钮
        void ClickBtnDraritoLogin(GameObject go)
        {
            m_LoginWnd.SetActive(true);
        }

        // 点击注册按钮
        void ClickBtnRegister(GameObject go)
        {
            m_LoginWnd.SetActive(false);
            m_RegisterWnd.SetActive(true);
            // The agreement box starts ticked each time the register panel opens, so
            // ClickBtnRegConfirm passes its check unless the player unticks it.
            m_CheckBoxReg.value = true;
        }

        // 点击返回登陆主界面
        void ClickBtnGoBackMain(GameObject go)
        {
            // Runs the SDK login again before the state switches back to the main panel.
            DraritoSDKManager.Singleton.Login();
            Messenger<LoginWndState>.Broadcast(BaseEvent.OnLoginStateChange, LoginWndState.Main);
        }

        // 点击登陆按钮
        void ClickBtnLogin(GameObject go)
        {
            ServerData sd = CSingleton<ClientServer>.Singleton.GetSelectServer();
            BeginLogin(sd);



        }

        void BeginLogin(ServerData _sd)
        {
            // The listener is in place before Connect is called. OnConnentCallBack removes it, so
            // it handles a single reply.
            Messenger<GameMsg_Connect>.AddListener(BaseEvent.OnConnectRes, OnConnentCallBack);
            CSingleton<ClientConnent>.Singleton.Connect(_sd.ip, _sd.port);
            DraritoSDKManager.Singleton.SetBillServer(_sd.bserver);

            // Tracked as a login click each time a connection starts, including the automatic
            // login after a successful registration.
            AnalysisManager.TrackCommonEvent(AnalysisEventType.CLICK_LOGIN_BUTTON);
        }

        void OnConnentCallBack(GameMsg_Connect msg)
        {
            // Any connect reply clears the disconnection flag, even a failed one.
            CSingleton<ReStartGame>.Singleton.IsDisconnection = false;

            Messenger<GameMsg_Connect>.RemoveListener(BaseEvent.OnConnectRes, OnConnentCallBack);
            // On a failed connection nothing more happens here, and the player can press login
            // again.
            if (msg.m_bSucceed)
            {
                if (GameConfig.OpenDraritoSDK)
                {
                    CSingleton<ClientLogin>.Singleton.DraritoSDKLogin();
                }
                else
                {
                    Login();
                }
            }
        }

        /// <summary>
        /// Credentials start from the saved account, and each one is replaced by its input box when
        /// that box is active in the hierarchy. For example, with "player01" saved, the login panel
        /// open and "player02" typed, the login uses "player02".
        /// </summary>
        private void Login()
        {
            Account account = CSingleton<ClientLogin>.Singleton.GetSavedAccount();
            var userName = account != null ? account.name : "";
            var password = account != null ? account.password : "";
            if (m_InputLoginAccount.gameObject.activeInHierarchy)
            {
                userName = m_InputLoginAccount.value;
            }
            if (m_InputLoginPassword.gameObject.activeInHierarchy)
            {
                password = m_InputLoginPassword.value;
            }

            // CheckPassword runs only if CheckAccount passed, so at most one tip shows, and the
            // login is sent only when both pass.
            if (CheckAccount(userName) && CheckPassword(password))
            {
                CSingleton<ClientLogin>.Singleton.DraritoLogin(userName, password);
            }
        }

        void OnDisconnectCallBack(GameMsg_Disconnect msg)
        {

        }

        // 注册界面确认按钮响应
        void ClickBtnRegConfirm(GameObject go)
        {
            //检查协议是否同意
            if (m_CheckBoxReg.value == false)
            {
                // Without agreement, a tip shows and no connection is made.
                UIMessageMgr.ShowMessageTipsById(Localization.Get("需要同意用户协议"));
                return;
            }
            ServerData sd = CSingleton<ClientServer>.Singleton.GetSelectServer();
            // Registration uses its own one-shot connect callback, which sends the create-account
            // request.
            Messenger<GameMsg_Connect>.AddListener(BaseEvent.OnConnectRes, OnRegistConnentCallBack);
            CSingleton<ClientConnent>.Singleton.Connect(sd.ip, sd.port);
            DraritoSDKManager.Singleton.SetBillServer(sd.bserver);
        }

        void OnClickRepairClient(GameObject go)
        {
            // OK clears the whole asset cache and quits the application when the clear calls back.
            // Cancel runs the SDK login.
            UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("确定要修复客户端吗？"),
                () =>
                {
                    CSingleton<YooAssetMgr>.Singleton.ClearAllCache(() =>
                    {
                        UnityEngine.Debug.Log("ClearAllCache finished");
                        Application.Quit();
                    });
                }, () =>
                {
                    DraritoSDKManager.Singleton.Login();
                }, null);
        }

        void OnRegistConnentCallBack(GameMsg_Connect msg)
        {
            // Removed first, so this handler runs once per Connect.
            Messenger<GameMsg_Connect>.RemoveListener(BaseEvent.OnConnectRes, OnRegistConnentCallBack);
            // The create request is sent only when both entries pass. Either way, the typed values
            // are copied into the login inputs so that the login started by
            // CreateAccountResultHandle can read them.
            if (CheckAccount(m_InputRegAccount.value) && CheckPassword(m_InputRegPassword.value))
            {
                CSingleton<ClientLogin>.Singleton.DraritoCreateAccount(m_InputRegAccount.value, m_InputRegPassword.value);
            }
            m_InputLoginAccount.value = m_InputRegAccount.value;
            m_InputLoginPassword.value = m_InputRegPassword.value;
        }

        // 点击回到登陆界面按钮
        void ClickBtnGoBackLogin(GameObject go)
        {
            // Going back from the register panel returns to the no-account state, not to the main
            // panel.
            Messenger<LoginWndState>.Broadcast(BaseEvent.OnLoginStateChange, LoginWndState.NoCount);
        }
        #endregion

        #region 账号、密码合法判定
        /// <summary>
        /// Rules are tested in order: empty, shorter than 6, contains Chinese. The first rule that
        /// fails picks the tip; for example, "abc" fails on length, "玩家abcd" on Chinese, and
        /// "abcdef" passes. str must not be null, because str.Length would throw.
        /// </summary>
        public static bool CheckAccount(string str)
        {
            string strShow = "";
            do
            {
                if (str.Length > 0)
                {
                    if (6 <= str.Length)
                    {
                        if (!CommonFunc.HasChinese(str))
                        {
                            return true;
                        }
                        else
                        {
                            strShow = Localization.Get("帐号含有中文字符");
                        }
                    }
                    else
                    {
                        strShow = Localization.Get("帐号不能少于6位");
                    }
                }
                else
                {
                    strShow = Localization.Get("账号不能为空");
                }
            } while (false);

            // Reached only on failure: shows the chosen tip and returns false.
            UIMessageMgr.ShowMessageTipsById(strShow);
            return false;
        }

        /// <summary>
        /// Same order and 6-character minimum as CheckAccount. The only character test is
        /// HasChinese, so a value like "abc-12!" passes.
        /// </summary>
        public static bool CheckPassword(string str)
        {
            string strShow = "";
            do
            {
                if (str.Length > 0)
                {
                    if (6 <= str.Length)
                    {
                        if (!CommonFunc.HasChinese(str))
                        {
                            return true;
                        }
                        else
                        {
                            strShow = Localization.Get("密码只能包含字母和数字");
                        }
                    }
                    else
                    {
                        strShow = Localization.Get("密码不能少于6位");
                    }
                }
                else
                {
                    strShow = Localization.Get("密码不能为空");
                }
            } while (false);

            UIMessageMgr.ShowMessageTipsById(strShow);
            return false;
        }
        #endregion

        #region 登陆结果处理
        private void LoginResultHandle(uint result)
        {
            // Zero shows nothing. Any other result is shown as a tip whose id is its decimal text;
            // for example, 1002 looks up "1002".
            if (result != 0)
            {
                UIMessageMgr.ShowMessageTipsById(result.ToString());

            }
        }
        #endregion

        #region 创建有牛账户结果处理
        private void CreateAccountResultHandle(bool isSucceed, string strError)
        {
            Debug.Log("账号注册： " + (isSucceed ? "成功" :
                               "失败") + " " + strError);

            // On success, the state switches to the account panel, a login starts on the selected
            // server with the inputs that OnRegistConnentCallBack filled, and the wait indicator
            // is hidden.
            if (isSucceed)
            {
                Messenger<LoginWndState>.Broadcast(BaseEvent.OnLoginStateChange, LoginWndState.ChangeCount);
                ClientData.ServerData sd = CSingleton<ClientServer>.Singleton.GetSelectServer();
                BeginLogin(sd);
                UIMessageMgr.ShowMsgWait(false);

            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(strError);
            }
        }
        #endregion

        #region 可以进入游戏处理
        /// <summary>
        /// The Loading state hides every panel and shows the progress bar. The coroutine runs on
        /// UICoroutine, so it keeps going after OnEndLoading asks UIManager to destroy this window.
        /// </summary>
        private void CanEnterHandle()
        {
            OnLoginStateChange(LoginWndState.Loading);
            UICoroutine.uiCoroutine.StartCoroutine(Loading());
        }

        /// <summary>
        /// Each wait loop yields one frame per check. The bar reads 60 when the world map starts
        /// loading, 70 once that window exists, 80 after login and role info, and 100 once the
        /// world window is loaded and hidden.
        /// </summary>
        IEnumerator Loading()
        {
            m_BeginLoading = true;
            m_WasLoadingFinish = false;
            m_ProgressBar.SetPercent(50);
            m_ProgressBar.ResetPercent();

            AudioManager.Stop(eAudioChannel.Dub);

            // The listener is added before the world loads, so the FinishLoading that OnEndLoading
            // broadcasts is caught.
            Messenger.AddListener(BaseEvent.FinishLoading, OnLoadWorldFinishLoading);

            // Frees the AOT DLL package and unused resources, then yields a frame before the world
            // map load starts.
            YooAssetLoadAot.Single.UnloadAllAssets(PackageType.AotDll);
            Resources.UnloadUnusedAssets();
            yield return null;

            m_WasLoadWorldMapFinish = false;
            UIManager.SingleUIMgr.CleanLuaWnd();
            m_ProgressBar.SetPercent(60);
            AppInterface.GUIModule.WorldMapCtrl.LoadModel();

            while (UIManager.GetUIWnd(UIFlag.ui_world_map) == null)
            {
                yield return null;
            }
            // Called directly once the window exists. It sets m_WasLoadWorldMapFinish, so the next
            // loop ends at once.
            OnLoadWorldMapFinish();

            while (!m_WasLoadWorldMapFinish)
            {
                yield return null;
            }
            m_ProgressBar.SetPercent(70);
            //需要等待服务器相应

            while (!GameDefineAot.IsLogined)
            {
                yield return null;
            }
            // These waits have no time limit. They end only when the login flag, and then the role
            // info, are set elsewhere.
            while (CSingleton<ClientPlayer>.Singleton.RoleInfo == null)
            {
                yield return null;
            }
            m_ProgressBar.SetPercent(80);

            // The world window is loaded by stepping its enumerator by hand, one frame per step,
            // and then kept hidden until OnEndLoading.
            var itor = UIManager.ShowUIAsync(UIFlag.ui_world);
            while (itor.MoveNext())
            {
                yield return null;
            }
            m_WorldWnd = UIManager.GetUIWnd(UIFlag.ui_world);
            m_WorldWnd.SetActiveByRoot(false);
            m_ProgressBar.SetPercent(100);

            while (!m_WasLoadingFinish)
            {
                yield return null;
            }

            Messenger.Broadcast(BaseEvent.LoadWorldUIComplete);

            // Cleared only after LoadWorldUIComplete has been broadcast.
            if (CSingleton<ClientPlayer>.Singleton.IsFirstEnterWorldMap)
            {
                CSingleton<ClientPlayer>.Singleton.IsFirstEnterWorldMap = false;
            }
        }

        void Update()
        {
            if (m_BeginLoading)
            {
                // A slider value of 0.734 shows as 73%, because the cast truncates.
                m_LblLoad.text = string.Format("Loading...      {0}%", (int)(m_ProgressBar.m_Slider.value * 100));
            }
        }

        /// <summary>
        /// Runs when the progress bar finishes. It shows the two windows that Loading hid, opens
        /// the first dialog, asks UIManager to destroy this window, and broadcasts FinishLoading,
        /// which releases the last wait in Loading.
        /// </summary>
        void OnEndLoading()
        {
            m_BeginLoading = false;
            m_WorldMapWnd.SetActiveByRoot(true);
            m_WorldWnd.SetActiveByRoot(true);
            CSingleton<GameLogic>.Singleton.ShowFirstDialog();

            UIManager.DestroyWnd(m_UIID);						//销毁加载界面

            Messenger.Broadcast(BaseEvent.FinishLoading);
        }

        public void OnLoadWorldMapFinish()
        {
            // Hides the world map window until OnEndLoading and turns on the data state of the BGM
            // module.
            m_WorldMapWnd = UIManager.GetUIWnd(UIFlag.ui_world_map);
            m_WorldMapWnd.SetActiveByRoot(false);
            m_WasLoadWorldMapFinish = true;
            AppInterface.BGMModule.GetBGM().SetDataState(true);
        }

        void OnLoadWorldFinishLoading()
        {
            // Removes itself so a later FinishLoading no longer reaches it, then opens the marquee
            // UI.
            m_WasLoadingFinish = true;
            Messenger.RemoveListener(BaseEvent.FinishLoading, OnLoadWorldFinishLoading);
            Messenger<bool>.Broadcast(BaseEvent.IsOpenMarqueeUI, true);
        }
        #endregion

        #region 创建角色
        private void RequireCreateRole()
        {
            // Role selection takes over here. A later OnCreateRoleSuc starts the loading through
            // CanEnterHandle.
            AppInterface.SelectRoleModule.StartSelectRole();
        }
        #endregion

        #region 登陆界面状态切换
        // 切换登陆界面状态
        private void OnLoginStateChange(LoginWndState _data)
        {
            // Each panel is active only in its own state, so at most one panel shows. Loading
            // matches none of them; it shows the progress bar and hides the play button and the
            // privacy element.
            m_LoginMain.SetActive(_data == LoginWndState.Main);
            m_NoCountWnd.SetActive(_data == LoginWndState.NoCount);
            m_RegisterWnd.SetActive(_data == LoginWndState.Regist);
            m_LoginWnd.SetActive(_data == LoginWndState.ChangeCount);
            m_ChangServerWnd.SetActive(_data == LoginWndState.ChangeServer);

            m_ProgressBar.gameObject.SetActive(_data == LoginWndState.Loading);
            m_BtnPlay.SetActive(_data != LoginWndState.Loading);
            loginMainCtrl.SetPrivacyActive(_data != LoginWndState.Loading);

        }
        #endregion

        #region Logo
        /// <summary>
        /// All ten logos are hidden first, and ShowLogo then turns on only LogoEA.
        /// </summary>
        void InitLogo()
        {
            LogoGF.SetActive(false);
            LogoVN.SetActive(false);
            LogoTG.SetActive(false);
            LogoYN.SetActive(false);
            LogoXM2.SetActive(false);
            LogoHM.SetActive(false);
            LogoCB.SetActive(false);
            LogoSK.SetActive(false);
            LogoEA.SetActive(false);
            LogoJP.SetActive(false);
        }


        void ShowLogo()
        {
            LogoEA.SetActive(true);
        }
        #endregion
    }
}
