/*
 * Drives one dialog that sets, changes, removes or checks the item-decompose password, with its
 * layout and OK behaviour chosen by the static ShowType. OnShowWnd reads ShowType from the
 * window's extra data, loads the background texture if it is not already held, and lays out the
 * panels through ChangeWndState. The change and remove tab buttons overwrite ShowType and run the
 * same layout again. OnOKClick checks the inputs for the current mode. Set, Change and Remove go
 * through ClientItem.DecomposeCode with an old and a new password, while Resolve and QuickResolve
 * only compare against the cached ClientItem.ResolvePwd and broadcast a messenger event.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_Bag_ResolvePwd : UI_AutoSortDepthWnd
    {
        /// <summary>
        /// Messenger event names, broadcast with no argument once a typed password matches: the
        /// first in Resolve mode, the second in QuickResolve mode.
        /// </summary>
        public const string Str_OnResolveItemByPwd = "Str_OnResolveItemByPwd";
        public const string Str_OnQuickResolve = "Str_OnQuickResolve";

        public const string Str_BagDiscolorChange = "Str_BagDiscolorChange";
        [SerializeField] private UITexture m_TxBg;
        [SerializeField] private UILabel Title;
        [SerializeField] private UIInput Input;
        [SerializeField] private GameObject BtnClose;
        [SerializeField] private GameObject BtnOK;
        [SerializeField] private GameObject BtnCancel;
        [SerializeField] private GameObject m_ForgetPwd;
        [SerializeField] private GameObject m_BtnForgetPwd;
        [SerializeField] private GameObject m_ChangePwd;
        [SerializeField] private UISprite m_BtnChangePwd;
        [SerializeField] private UISprite m_BtnRemovePwd;

        //Set
        [SerializeField] private Transform SetWnd;
        /// <summary>
        /// Set, Remove, Resolve and QuickResolve all use these. Tip labels the single Pwd input,
        /// and Hint is written only in Set mode.
        /// </summary>
        [SerializeField] private UILabel Tip;
        [SerializeField] private UILabel Hint;
        [SerializeField] private UIInput Pwd;

        //Change
        [SerializeField] private Transform ChangeWnd;
        /// <summary>
        /// Used only in Change mode. Pwd1 holds the old password, which must match the cached one,
        /// and Pwd2 holds the new one.
        /// </summary>
        [SerializeField] private UILabel Tip1;
        [SerializeField] private UIInput Pwd1;
        [SerializeField] private UILabel Tip2;
        [SerializeField] private UIInput Pwd2;

        /// <summary>
        /// Background texture handle. It is created on show when null and destroyed and cleared on
        /// hide, so each showing after a hide loads it again.
        /// </summary>
        private Common.ImageAssetItem m_AssetBg;

        /// <summary>
        /// Static, so the current mode is shared by every instance of this window and persists
        /// between showings until OnShowWnd or a tab button overwrites it.
        /// </summary>
        [HideInInspector] public static ShowResolvePwdType ShowType;

        protected override UIFlag UIFlag
        {
            get => UIFlag.ui_bag_resolve;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(BtnOK).onClick = OnOKClick;
            UIEventListener.Get(BtnClose).onClick = OnCloseClick;
            UIEventListener.Get(BtnCancel).onClick = OnCloseClick;
            UIEventListener.Get(m_BtnForgetPwd).onClick = OnForgetPwdClick;
            UIEventListener.Get(m_BtnChangePwd.gameObject).onClick = OnChangePwdClick;
            UIEventListener.Get(m_BtnRemovePwd.gameObject).onClick = OnRemovePwdClick;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The opening code must pass a ShowResolvePwdType as the extra data, because it
            // selects both the layout and what OK does.
            ShowType = (ShowResolvePwdType)wndData.ExData;
            if (m_AssetBg == null)
            {
                m_AssetBg = new Common.ImageAssetItem("CommonTex/",
                    "panel_bg_new", changeNative : true);
                m_AssetBg.Load(() =>
                {
                    m_TxBg.mainTexture = m_AssetBg.TexObject;
                });
            }

            ChangeWndState();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_AssetBg != null)
            {
                m_AssetBg.Destroy();
                m_AssetBg = null;
            }
        }

        /// <summary>
        /// Each branch first rejects empty input with a tip. The cached ClientItem.ResolvePwd and
        /// the window change only inside the callback given to DecomposeCode, so if DecomposeCode
        /// does not invoke it, both stay as they are.
        /// </summary>
        public void OnOKClick(GameObject go)
        {
            switch (ShowType)
            {
                case ShowResolvePwdType.Set:
                    string pwd = Pwd.value;
                    if (!string.IsNullOrEmpty(pwd))
                    {
                        // DecomposeCode receives (old password, new password, callback); setting a
                        // password passes an empty old password.
                        UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.DecomposeCode("", pwd,
                            () =>
                            {
                                // pwd was captured when OK was pressed, so later edits to the
                                // input do not affect what is stored.
                                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.ResolvePwd = pwd;
                                OnCloseClick(go);
                                UIMessageMgr.ShowMessageTips(Localization.Get("分解密码设置成功"));
                            });
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("请输入分解密码"));
                    }

                    break;
                case ShowResolvePwdType.Change:
                    if(string.IsNullOrEmpty(Pwd1.value) || string.IsNullOrEmpty(Pwd2.value))
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("请输入原密码和新密码!"));
                        break;
                    }
                    // The old password is compared locally against the cached one before any
                    // request, so a wrong old password never reaches DecomposeCode.
                    if (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.ResolvePwd.Equals(Pwd1.value))
                    {
                        UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.DecomposeCode(Pwd1.value,
                            Pwd2.value, () =>
                            {
                                // Unlike the Set branch, this reads Pwd2.value at the moment the
                                // callback runs, so it stores whatever the field holds then.
                                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.ResolvePwd = Pwd2.value;
                                UIMessageMgr.ShowMessageTips(Localization.Get("修改分解密码成功"));
                                OnCloseClick(go);
                            });
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("原密码输入错误!"));
                    }

                    break;
                case ShowResolvePwdType.Remove:
                    if(string.IsNullOrEmpty(Pwd.value))
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("请输入分解密码"));
                        break;
                    }
                    if (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.ResolvePwd.Equals(Pwd.value))
                    {
                        // Removal sends the old password with an empty new one, and its callback
                        // deletes the "ResolvePwd" PlayerPrefs key.
                        UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.DecomposeCode(Pwd.value, "",
                            () =>
                            {
                                PlayerPrefs.DeleteKey("ResolvePwd");
                                OnCloseClick(go);
                                UIMessageMgr.ShowMessageTips(Localization.Get("已取消分解密码"));
                            });
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("密码输入错误!"));
                    }

                    break;
                case ShowResolvePwdType.Resolve:
                    if (string.IsNullOrEmpty(Pwd.value))
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("请输入分解密码"));
                        break;
                    }
                    // Resolve makes no request of its own: on a match it closes the window first
                    // and then broadcasts Str_OnResolveItemByPwd.
                    if (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.ResolvePwd.Equals(Pwd.value))
                    {
                        OnCloseClick(go);
                        Common.Messenger.Messenger.Broadcast(UI_Bag_ResolvePwd.Str_OnResolveItemByPwd);
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("密码输入错误!"));
                    }
                    break;
                case ShowResolvePwdType.QuickResolve:
                    if (string.IsNullOrEmpty(Pwd.value))
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("请输入分解密码"));
                        break;
                    }
                    // Same flow as Resolve, but it broadcasts Str_OnQuickResolve instead.
                    if (UnityGMClient.Network.Utility.CSingleton<ClientData.ClientItem>.Singleton.ResolvePwd.Equals(Pwd.value))
                    {
                        OnCloseClick(go);
                        Common.Messenger.Messenger.Broadcast(UI_Bag_ResolvePwd.Str_OnQuickResolve);
                    }
                    else
                    {
                        UIMessageMgr.ShowMessageTips(Localization.Get("密码输入错误!"));
                    }
                    break;
            }
        }

        /// <summary>
        /// Every path that closes this dialog goes through here, so the window recorded in PreUIID
        /// is shown again afterwards.
        /// </summary>
        public void OnCloseClick(GameObject go)
        {
            Close();
            UIManager.ShowUISync(this.PreUIID);
        }

        /// <summary>
        /// The forget-password link and the change/remove tabs appear only in Change and Remove.
        /// The selected tab is drawn at 105x105 and the other at 70x70; in Change, for example, the
        /// change tab is 105 and the remove tab 70, and in every other mode both are 70. Only
        /// Change uses ChangeWnd, and every other mode reuses SetWnd with its single Pwd input.
        /// </summary>
        public void ChangeWndState()
        {
            m_ForgetPwd.SetActive(ShowType == ShowResolvePwdType.Change || ShowType == ShowResolvePwdType.Remove);
            m_ChangePwd.SetActive(ShowType == ShowResolvePwdType.Change || ShowType == ShowResolvePwdType.Remove);
            m_BtnChangePwd.width = ShowType == ShowResolvePwdType.Change ? 105 : 70;
            m_BtnChangePwd.height = ShowType == ShowResolvePwdType.Change ? 105 : 70;
            m_BtnRemovePwd.width = ShowType == ShowResolvePwdType.Remove ? 105 : 70;
            m_BtnRemovePwd.height = ShowType == ShowResolvePwdType.Remove ? 105 : 70;
            switch (ShowType)
            {
                case ShowResolvePwdType.Set:
                    SetWnd.gameObject.SetActive(true);
                    ChangeWnd.gameObject.SetActive(false);
                    Title.text = Localization.Get("设置密码");
                    Tip.text = Localization.Get("请设置分解密码:");
                    // Hint is set only here, so the other modes that reuse SetWnd leave its text
                    // as it was.
                    Hint.text = Localization.Get("最多六个数字");
                    break;
                case ShowResolvePwdType.Change:
                    SetWnd.gameObject.SetActive(false);
                    ChangeWnd.gameObject.SetActive(true);
                    Title.text = Localization.Get("修改密码");
                    Tip1.text = Localization.Get("请输入旧的分解密码:");
                    Tip2.text = Localization.Get("请输入新的分解密码:");
                    break;
                case ShowResolvePwdType.Remove:
                    SetWnd.gameObject.SetActive(true);
                    ChangeWnd.gameObject.SetActive(false);
                    Title.text = Localization.Get("取消密码");
                    Tip.text = Localization.Get("请输入分解密码:");
                    break;
                case ShowResolvePwdType.Resolve:
                    SetWnd.gameObject.SetActive(true);
                    ChangeWnd.gameObject.SetActive(false);
                    Title.text = Localization.Get("提示");
                    Tip.text = Localization.Get("请输入分解密码:");
                    break;
                case ShowResolvePwdType.QuickResolve:
                    SetWnd.gameObject.SetActive(true);
                    ChangeWnd.gameObject.SetActive(false);
                    Title.text = Localization.Get("提示");
                    Tip.text = Localization.Get("请输入分解密码:");
                    break;
            }
        }

        /// <summary>
        /// Only shows an OK message box; no password state changes.
        /// </summary>
        private void OnForgetPwdClick(GameObject go)
        {
            string msg = Localization.Get("忘记密码请前往官方论坛联系客服人员找回");
            UIMessageMgr.ShowMessageBoxNew(MsgBoxType.OK, "", msg);
        }

        /// <summary>
        /// Switching tabs rewrites only ShowType and the layout; text already typed into the inputs
        /// is kept.
        /// </summary>
        private void OnChangePwdClick(GameObject go)
        {
            ShowType = ShowResolvePwdType.Change;
            ChangeWndState();
        }

        private void OnRemovePwdClick(GameObject go)
        {
            ShowType = ShowResolvePwdType.Remove;
            ChangeWndState();
        }
    }
}
