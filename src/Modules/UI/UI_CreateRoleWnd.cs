/*
 * Character creation window, where the player enters a nickname for the role chosen through
 * SelectRole. The confirm button checks the role index and the name, then sends a create request
 * through ClientPlayer. The result comes back as messenger events: success hides the window and
 * loads the world UI, and failure shows the error text. Awake wires the buttons, sets up the
 * guider display and fills in a random name. RegisterMessage and RemoveMessage add and remove the
 * same listeners and must stay paired. Hiding disposes the guider and the select-role module.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using SelectRole;
using Analysis;

namespace Modules.UI
{
    /// <summary>
    /// CreateRoleWnd.
    /// </summary>
    public sealed class UI_CreateRoleWnd : UIWndBase
    {

        [SerializeField]
        private GameObject m_BtnSure;

        [SerializeField]
        private GameObject m_BtnRandomName;

        [SerializeField]
        private UIInput m_InputName;

        [SerializeField]
        private GameObject m_BtnCancel;

        [SerializeField]
        private UISprite sexFlagSpr;

        [SerializeField]
        private GameObject btnNode;

        [SerializeField]
        private GameObject infoNode;

        [SerializeField]
        private GameObject tipNode;

        [SerializeField]
        private UITexture tex_Tipper;

        private GuiderManager tipper;

        bool isFirstOpen = true;

        /// <summary>
        /// 敏感词
        /// </summary>
        string SensitiveWords = "";

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_create_role;
        }

        

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnSure).onClick = OnClickMakeSure;
            UIEventListener.Get(m_BtnCancel).onClick = OnClickCancelBtn;
            UIEventListener.Get(m_BtnRandomName).onClick = OnClickRandomBtn;

            // The guider is styled and lit here, and its texture is shown in this window;
            // OnHideWnd disposes it and clears the texture.
            tipper = GuiderManager.Instance;
            tipper.SetStyle(GuiderManager.Style.None);
            tipper.TryOpenLight();
            tex_Tipper.mainTexture = tipper.Texture;

            SetPlayerNickName();
        }

        protected override void Start()
        {
            base.Start();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener("OnCreateRoleSuc", HandleCreateSuc);
            Messenger<string>.AddListener("OnCreateRoleFailed", HandleCreateFailed);
            Messenger<bool>.AddListener("SelectRole_RefershCancelBtnState", RefreshCancelBtnState);
            // On submit, the typed name is cut to the nickname length limit.
            EventDelegate.Add(m_InputName.onSubmit, OnNameChange);

        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("OnCreateRoleSuc", HandleCreateSuc);
            Messenger<string>.RemoveListener("OnCreateRoleFailed", HandleCreateFailed);
            Messenger<bool>.RemoveListener("SelectRole_RefershCancelBtnState", RefreshCancelBtnState);

            EventDelegate.Remove(m_InputName.onSubmit, OnNameChange);
        }

        void OnNameChange()
        {
            m_InputName.value = Common.CommonFunc.GetStringByLength(m_InputName.value, ClientData.ClientPlayer.NickNameLengthLimit);
          
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            AnalysisManager.TrackCommonEvent(AnalysisEventType.CLICK_CREATE_ROLE_START);
            isFirstOpen = true;
            // Opening shows the tip node and hides the buttons and info until a
            // RefreshCancelBtnState message switches them on.
            SetInfoState(false);
            sexFlagSpr.gameObject.SetActive(false);//新手期间，隐藏性别标记
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Clearing the field stops a later hide from disposing the guider a second time.
            if (tipper != null)
            {
                tipper.Dispose();
                tipper = null;
                tex_Tipper.mainTexture = null;
            }

            // The select-role module is disposed on every hide.
            Common.AppInterface.SelectRoleModule.Dispose();
        }

        void SetInfoState(bool activeInfo)
        {
            btnNode.SetActive(activeInfo);
            infoNode.SetActive(activeInfo);
            tipNode.SetActive(!activeInfo);
        }

        void PlayDaBaiIdle()
        {
            tipper.PlayDabaiAction(GuiderData.ActionType.Idle);
        }

        void PlayDaBaiAction()
        {
            tipper.PlayDabaiAction(GuiderData.ActionType.CreateRole);
        }

        #region private UI event function

        /// <summary>
        /// 检测选角id合法性
        /// </summary>
        void OnClickMakeSure(GameObject go)
        {
            // Valid role indices are 1 to 4, which also fit the byte sent with the request. Index
            // 0, or 5 and above, shows a tip and stops.
            uint roleId = SelectRole.SelectRole.currSelectRoleIndex;
            if (roleId < 1 || roleId >= 5)
            {
                UIMessageMgr.ShowMessageTipsById("SelectRole_MakeSureChracterRight");
                return;
            }

            // A name made only of whitespace counts as empty.
            string strRoleName = this.m_InputName.value;
            //检测用户命名合法性
            if (strRoleName.Trim() == string.Empty)
            {
                UIMessageMgr.ShowMessageTipsById("CreateRole_EmptyNick");
                return;
            }
            // The filter may rewrite strRoleName through ref, and it stores the matched words in
            // SensitiveWords for the tip text.
            if (FilterSensitiveWords.IsContainSensitiveWords(ref strRoleName, out SensitiveWords))
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"),SensitiveWords));
                return;
            }
            // The length is checked after filtering, on the possibly changed name.
            if (strRoleName.Length > ClientData.ClientPlayer.NickNameLengthLimit)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("昵称过长"));
                return;
            }

            //告诉当前player发送角色名字和所选定的id号
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.SendMsgCreateRole(strRoleName,(byte)SelectRole.SelectRole.currSelectRoleIndex);
            
        }

        public void OnClickSkipAni(GameObject go)
        {
            Messenger.Broadcast("SelectRole_SkipAni");
        }

        void RefreshCancelBtnState(bool state)
        {
            SetInfoState(state);
            uint roleId = SelectRole.SelectRole.currSelectRoleIndex;
            // Roles 1 and 2 use sprite sex_0, and any other role uses sex_1.
            sexFlagSpr.spriteName = (roleId == 1 || roleId == 2 ) ? "sex_0" : "sex_1";
            sexFlagSpr.gameObject.SetActive(state);
        }

        void OnClickCancelBtn(GameObject go)
        {
            // Messages are matched by their exact string, so this name must equal the one the
            // listener registers.
            Messenger.Broadcast("SelectzRole_CameraGoback");
        }

        void OnClickRandomBtn(GameObject go)
        {
            var name = m_BtnRandomName.GetComponent<UISprite>().spriteName;
            // Replaces whatever was typed with a new random name from the name config.
            SetPlayerNickName();
        }

        void SetPlayerNickName()
        {
            var strName = Config_t_name.Singleton.GetRandomName();
            m_InputName.value = strName;
        }

        void HandleCreateSuc()
        {
            // The window is hidden before the world UI loads.
            UIManager.HideUIWnd(UIID);
            GameLogic.Singleton.LoadWorldUI();
        }

        void HandleCreateFailed(string strError)
        {
            UIMessageMgr.ShowMessageTips(strError);
        }

        /// <summary>
        /// Returns true for a non-null name within the length limit; otherwise it shows a tip and
        /// returns false.
        /// </summary>
        bool CheckNickName(string nickName)
        {
            string strError = "";
            if (nickName == null)
            {
                strError = Localization.Get(Localization.Get("昵称过长"));
            }
            else if (nickName.Length > ClientData.ClientPlayer.NickNameLengthLimit)
            {
                strError = Localization.Get(Localization.Get("昵称过长"));
            }
            else
            {
                return true;
            }
            UIMessageMgr.ShowMessageTipsById(strError);            
            return false;
        }


        #endregion

    }
}
