/*
 * Drives the account panel. Awake hides the binding section, wires the logout, reward-preview and
 * binding buttons, and subscribes to two messenger events that OnDestroy removes again, so the
 * handlers stay registered exactly as long as this component exists. Start loads the panel
 * background. Each OnEnable, and each binding-success message, sets root_Logout's visibility from
 * isAccountBinding. The logout and reward-preview buttons open their own windows, and the reward
 * message opens a reward window.
 */
using System.Collections.Generic;
using Common.Messenger;
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UIAcountCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_BtnLogout;
        [SerializeField]
        private GameObject btn_AccountBinding_RewardPerview;

        [SerializeField]
        private UIGrid m_Grid;

        [SerializeField]
        private GameObject root_Logout;
        [SerializeField]
        private GameObject root_AccountBinding;
        [SerializeField]
        private GameObject btn_AcountBinding;

        [SerializeField]
        private UITextureEx tex;

        /// <summary>
        /// Returns true unconditionally, so SetLogoutRootState always shows root_Logout.
        /// </summary>
        bool isAccountBinding
        {
            get
            {
                return true;
            }
        }

        public void Awake()
        {
            this.root_AccountBinding.SetActive(false);
            this.m_Grid.Reposition();
            UIEventListener.Get(this.m_BtnLogout).onClick = this.OnLogoutClick;
            UIEventListener.Get(this.btn_AccountBinding_RewardPerview).onClick = this.OnClickAccountBindingRewardPerview;
            UIEventListener.Get(this.btn_AcountBinding).onClick = this.onClickAccountBinding;
            // The event names passed here must match the RemoveListener calls in OnDestroy
            // exactly, or the handlers stay registered after this object is destroyed.
            Common.Messenger.Messenger.AddListener("Str_OnGetAccountBindingSuccessfullyRes", this.OnGetRewardRes);
            Common.Messenger.Messenger.AddListener("Str_OnGAccountBindingSuccessRes", this.OnAccountBindingRes);
        }
        private void Start()
        {
            this.tex.SetMainTexture("Personal/Account/", "Bg_AccountBinding", true, true, false);
        }
        public void OnEnable()
        {
            // The flag asks the grid to lay out again on its next update, and the direct
            // Reposition below lays it out at once, after root_Logout's visibility has been set.
            this.m_Grid.repositionNow = true;
            this.SetLogoutRootState(this.isAccountBinding);
            this.m_Grid.Reposition();
        }

        public void InitInfo()
        {
        }

        private void OnLogoutClick(GameObject go)
        {
            UI_LogoutWnd.Create();
        }
        /// <summary>
        /// Only writes a debug log line; no binding request is sent.
        /// </summary>
        private void onClickAccountBinding(GameObject go)
        {
            UnityEngine.Debug.Log("Start Binding Account ...");
        }
        private void OnClickAccountBindingRewardPerview(GameObject go)
        {
            UI_AccountBinding_RewardPerviewWnd.Create();
        }
        private void OnGetRewardRes()
        {
            // The reward window is opened with an empty item list.
            UI_ItemRewardWnd.Create(new List<RewardItemElem>(), UIFlag.none);
        }
        private void OnAccountBindingRes()
        {
            this.SetLogoutRootState(this.isAccountBinding);
        }
        private void SetLogoutRootState(bool state)
        {
            this.root_Logout.SetActive(state);
        }
        private void OnDestroy()
        {
            Common.Messenger.Messenger.RemoveListener("Str_OnGetAccountBindingSuccessfullyRes", this.OnGetRewardRes);
            Common.Messenger.Messenger.RemoveListener("Str_OnGAccountBindingSuccessRes", this.OnAccountBindingRes);
        }

    }
}
