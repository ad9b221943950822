/*
 * Drives the cloth-group window. On show it loads two background textures, broadcasts
 * EnterClothGroups and spawns a preview of the player in the currently equipped cloth; once the
 * preview exists, it fills each theme widget with group data sorted by groupID. Widgets call back
 * through IHandler for selection and renaming. A new name is checked against every known group
 * name before it goes to ClientClothGroups, and the confirming message pushes it to the widgets.
 * While the change-cloth view is open the window hides itself and destroys the preview, then
 * rebuilds it on ExitChangeClothGroups; hiding releases the character, camera and textures and
 * broadcasts ExitClothGroups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using NewPlayer;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_MagicTransformationWnd : UIWndBase, UI_MagicTransformationThemeWight.IHandler
    {
        [SerializeField]
        private GameObject m_buttonClose;

        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;

        [SerializeField]
        private UITexture m_textureBackground;

        [SerializeField]
        private UITexture m_textureBase;

        /// <summary>
        /// Copied from ClothGroups when the window object is created, so groups added to that
        /// dictionary later are not in it. InitName sorts it in place and reads one entry per
        /// widget, so it needs at least clothGroupList.Count entries.
        /// </summary>
        private List<ClientClothGroupData> groupsDataList = new List<ClientClothGroupData>(CSingleton<ClientClothGroups>.Singleton.ClothGroups.Values);
        /// <summary>
        /// byte.MaxValue marks that no group is selected, so the next SelectGroup call with any
        /// other ID goes through.
        /// </summary>
        private byte            curSelectGroupID = byte.MaxValue;

        [SerializeField]
        private List<UI_MagicTransformationThemeWight> clothGroupList;

        private UIPlayer                       selfCharacter;
        private ImageAssetItem                 m_imageAsset;
        private ImageAssetItem                 m_Elem;
        public  BagFittingClothesLogic         m_FittingClothes;
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            UIEventListener.Get(this.m_buttonClose).onClick = this.OnClickClose;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_FittingClothes = new BagFittingClothesLogic();
        }

        /// <summary>
        /// Every listener added here has a matching removal in RemoveMessage, and the two lists
        /// must stay in step.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<byte, string>.AddListener("UpdateClothNameRes", this.OnUpdateClothGroupNameRes);
            Messenger.AddListener("EnterChangeClothGroups", this.OnEnterChangeClothGroupsHandle);
            Messenger.AddListener("ExitChangeClothGroups", this.OnExitChangeClothGroupsHandle);
            Messenger<bool>.AddListener("UnLockClothGroupRes", this.OnUnLockClothGroupResHandle);
            Messenger<byte, string>.AddListener("ClothGroupChangeName", this.ChangeName);
            Messenger<bool, List<uint>>.AddListener("SelectClothGroupRes", this.OnSelectClothGroupRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<byte, string>.RemoveListener("UpdateClothNameRes", this.OnUpdateClothGroupNameRes);
            Messenger.RemoveListener("EnterChangeClothGroups", this.OnEnterChangeClothGroupsHandle);
            Messenger.RemoveListener("ExitChangeClothGroups", this.OnExitChangeClothGroupsHandle);
            Messenger<bool>.RemoveListener("UnLockClothGroupRes", this.OnUnLockClothGroupResHandle);
            Messenger<byte, string>.RemoveListener("ClothGroupChangeName", this.ChangeName);
            Messenger<bool, List<uint>>.RemoveListener("SelectClothGroupRes", this.OnSelectClothGroupRes);
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_magic_translation_theatre;
        }

        private void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
            UIManager.ShowUISync(UIFlag.ui_bag, null);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            UI_BagWnd ui_BagWnd = (UI_BagWnd)UIManager.GetUIWnd(UIFlag.ui_bag);
            this.m_imageAsset   = new ImageAssetItem("UI_BG/", "BG_Transformation", false, false);
            this.m_imageAsset.Load(delegate
            {
                this.m_textureBackground.mainTexture = this.m_imageAsset.TexObject;
            });
            this.m_Elem = new ImageAssetItem("UI_BG/", "BG_Transform_Base", false, false);
            this.m_Elem.Load(delegate
            {
                this.m_textureBase.mainTexture = this.m_Elem.TexObject;
            });
            // Paired with the ExitClothGroups broadcast in OnHideWnd.
            Messenger.Broadcast("EnterClothGroups");
            Mono.StartCoroutine(this.OnShowWndAsync());
        }

        private IEnumerator OnShowWndAsync()
        {
            // Set by the load callback. The loop below polls it once per frame, so InitName runs
            // only after the preview character exists, and never if the callback does not fire.
            bool isLoad = false;

            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(),delegate(UIPlayer result)
            {
                   isLoad = true;
                   selfCharacter = result;
                   selfCharacter.CreateRoleCamera();
                   m_CharacterCtrl.TargetPlayer = selfCharacter;
                },CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true, true);
            
            while(!isLoad)
                yield return null;

            InitName();
        }

        private void OnEnterChangeClothGroupsHandle()
        {
            // Hides this window while the change-cloth view is open and drops the preview
            // character; OnExitChangeClothGroupsHandle rebuilds it.
            CachedGameObject.SetActive(false);
            m_CharacterCtrl.TargetPlayer = null;
            if (selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
                selfCharacter = null;
            }
        }

        private void OnExitChangeClothGroupsHandle()
        {
            CachedGameObject.SetActive(true);
            // Resets the fitting logic, then reloads the preview character and widget names as on
            // first show.
            m_FittingClothes.InitData();
            UICoroutine.uiCoroutine.StartCoroutine(this.OnShowWndAsync());
        }

        private void OnSelectClothGroupRes(bool res, List<uint> items)
        {
            // Re-dresses the preview in the current equipped cloth only on success with a null
            // item list and a live preview.
            if (res && items == null && this.selfCharacter != null)
            {
                this.selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            }
        }

        private void InitName()
        {
            // Sorting by groupID makes widget i show the group with the i-th smallest ID; for
            // example, groups with IDs 2, 0, 1 land in widgets 0, 1, 2 as 0, 1, 2.
            this.groupsDataList.Sort((ClientClothGroupData a, ClientClothGroupData b) => a.groupID.CompareTo(b.groupID));
            int i = 0;
            int count = this.clothGroupList.Count;
            while (i < count)
            {
                this.clothGroupList[i].OnShow(this.groupsDataList[i], i, this);
                i++;
            }
            // Clearing the selection lets the next SelectGroup call apply even if it repeats the
            // old ID.
            this.curSelectGroupID = byte.MaxValue;
        }

        public void SelectGroup(byte id)
        {
            // A repeated ID is ignored. A new one is stored and passed to every widget through
            // UpdateSelectState.
            if (this.curSelectGroupID != id)
            {
                this.curSelectGroupID = id;
                int i = 0;
                int count = this.clothGroupList.Count;
                while (i < count)
                {
                    this.clothGroupList[i].UpdateSelectState(this.curSelectGroupID);
                    i++;
                }
            }
        }

        public void ChangeName(byte id, string newName)
        {
            // Checks newName against the name of every group, including the one being renamed. A
            // match shows a localized tip, reloads widget names through InitName and stops.
            // Otherwise the request goes to ClientClothGroups, with the name first and the ID
            // second.
            bool flag = true;
            for (int i = 0; i < this.groupsDataList.Count; i++)
            {
                if (newName == this.groupsDataList[i].groupName)
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("与其他变身格重名了"));
                    flag = false;
                    this.InitName();
                    break;
                }
            }
            if (flag)
            {
                CSingleton<ClientClothGroups>.Singleton.UpDateClothGroupName(newName, id);
            }
        }

        /// <summary>
        /// Passes the confirmed name and its group ID to every widget; InitName runs inside the
        /// loop, once per widget.
        /// </summary>
        private void OnUpdateClothGroupNameRes(byte groupID, string groupName)
        {
            int i = 0;
            int count = this.clothGroupList.Count;
            while (i < count)
            {
                this.clothGroupList[i].UpdateGroupName(groupID, groupName);
                this.InitName();
                i++;
            }
        }

        /// <summary>
        /// Only a successful unlock reloads the widgets; a failed one leaves them unchanged.
        /// </summary>
        public void OnUnLockClothGroupResHandle(bool result)
        {
            if (result)
            {
                this.InitName();
            }
        }

        /// <summary>
        /// Releases what OnShowWnd created (the preview character and its camera, both textures),
        /// then broadcasts ExitClothGroups.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (this.selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(this.selfCharacter.number);
                this.selfCharacter.DestroyRoleCamera();
                GameHelper.HideSelfCharacter(m_CharacterCtrl);
                this.selfCharacter = null;
            }
            this.m_CharacterCtrl.TargetPlayer = null;
            if (this.m_imageAsset != null)
            {
                this.m_imageAsset.Destroy();
                this.m_imageAsset = null;
            }
            if (this.m_Elem != null)
            {
                this.m_Elem.Destroy();
                this.m_Elem = null;
            }
            Messenger.Broadcast("ExitClothGroups");
        }

        void UI_MagicTransformationThemeWight.IHandler.OnClickInput(UI_MagicTransformationThemeWight w, byte groupID)
        {
            this.SelectGroup(groupID);
        }

        /// <summary>
        /// Sends a rename only when the input loses selection (status false) with text that is
        /// non-empty and differs from the widget's current name, so closing an unchanged input
        /// sends nothing. The input is then deselected.
        /// </summary>
        void UI_MagicTransformationThemeWight.IHandler.OnSelect(UI_MagicTransformationThemeWight w, bool status, UIInput uiInput)
        {
            if(w.CurGroupName != null && !status && !string.IsNullOrEmpty(uiInput.value) && !uiInput.value.Equals(w.CurGroupName))
            {
                this.ChangeName(w.GroupID, uiInput.value);
                uiInput.isSelected = false;
            }
        }

        /// <summary>
        /// Goes through the same duplicate-name check as a rename typed into an input.
        /// </summary>
        void UI_MagicTransformationThemeWight.IHandler.ChangeGroupName(byte id, string newName)
        {
            this.ChangeName(id, newName);
        }

    }
}
