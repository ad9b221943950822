/*
 * Window for managing saved clothing groups (outfit presets). On show, a coroutine captures the
 * screen as a blurred backdrop, spawns a UI character wearing the current outfit, waits for it,
 * builds one cell per group, and broadcasts "EnterClothGroups". It also takes the fitting-room
 * logic from the bag window, because saving converts the fitting-room outfit into group data. Save
 * and Use act on the group picked through SelectGroup and only send requests to ClientClothGroups.
 * The Messenger listeners added in RegisterMessage refresh the cells when responses arrive. Cloth
 * item cells are pooled through GetClothItemCell and RecycleClothItemCell.
 */
using ClientData;
using Common;
using Common.Messenger;
using NewPlayer;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_ClothGroupsWnd : UIWndBase
    {
        [SerializeField]
        private UnityEngine.GameObject btn_Close;
        [SerializeField]
        private UnityEngine.GameObject btn_SaveGroup;
        [SerializeField]
        private UnityEngine.GameObject btn_UseGroup;
        /// <summary>
        /// Vertical spacing between group cells: with the default 176, cell n sits at y = -176 * n.
        /// </summary>
        [SerializeField]
        private float groupCellHeight = 176;
        [SerializeField]
        private UnityEngine.GameObject clothGroupPrefab;
        [SerializeField]
        private UI_Cell_ClothOverdueGroup clothOverdueGroup;
        [SerializeField]
        private UIScrollView groupView;
        [SerializeField]
        private UnityEngine.Transform groupCellRoot;
        [SerializeField]
        private UnityEngine.GameObject clothPrefab;
        [SerializeField]
        private UITexture tx_BG;
        [SerializeField]
        private UICharacterTextureCtrl characterCtrl;

        private BagFittingClothesLogic bagFittingCloths;
        private UIPlayer selfCharacter;
        /// <summary>
        /// Pool of hidden cloth item cells shared by the group cells.
        /// </summary>
        private Queue<UI_Cell_ClothItem> clothCellQueue = new Queue<UI_Cell_ClothItem>();
        /// <summary>
        /// Created on the first InitCell and kept for the life of the window.
        /// </summary>
        private List<UI_Cell_ClothGroup> clothGroupList;
        /// <summary>
        /// byte.MaxValue means no group is selected; Save and Use refuse it, and InitCell resets to
        /// it.
        /// </summary>
        private byte curSelectGroupID = byte.MaxValue;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_cloth_groups;
            // Button handlers are bound here, alongside setting the window flag.
            UIEventListener.Get(this.btn_Close).onClick = this.OnClickBtnClose;
            UIEventListener.Get(this.btn_SaveGroup).onClick = this.OnClickBtnSaveGroup;
            UIEventListener.Get(this.btn_UseGroup).onClick = this.OnClickBtnUseGroup;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Each listener must be removed in RemoveMessage with the same name and signature, or
            // the handler keeps firing after removal.
            Messenger<byte, string>.AddListener("UpdateClothNameRes", OnUpdateClothGroupNameRes);
            Messenger<bool>.AddListener("UpdateCurrentClothGroupRes", OnUpdateCurrentClothGroupRes);
            Messenger<byte>.AddListener("UpdateClothGroupByIDRes", OnUpdateClothGroupByIDRes);
            Messenger<bool, List<uint>>.AddListener("SelectClothGroupRes", OnSelectClothGroupRes);

        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<byte, string>.RemoveListener("UpdateClothNameRes", OnUpdateClothGroupNameRes);
            Messenger<bool>.RemoveListener("UpdateCurrentClothGroupRes", OnUpdateCurrentClothGroupRes);
            Messenger<byte>.RemoveListener("UpdateClothGroupByIDRes", OnUpdateClothGroupByIDRes);
            Messenger<bool, List<uint>>.RemoveListener("SelectClothGroupRes", OnSelectClothGroupRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Starts on the shared UICoroutine runner; the coroutine runs up to its first yield
            // before the lines below execute.
            UICoroutine.uiCoroutine.StartCoroutine(OnShowWndAsync());
            // Requires the bag window to exist: the cast and the m_FittingClothes read fail if
            // GetUIWnd returns null.
            UI_BagWnd bagUI = (UI_BagWnd)UIManager.GetUIWnd(UIFlag.ui_bag);
            bagFittingCloths = bagUI.m_FittingClothes;
        }

        private IEnumerator OnShowWndAsync()
        {
            UIMessageMgr.ShowMsgWait(true, "");
            RapidBlurEffect.RenderStart();
            // Waits until the end of the frame so the capture includes the frame rendered after
            // the blur was started.
            yield return new WaitForEndOfFrame();
            tx_BG.mainTexture = CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(gameObject.layer), new Rect(0, 0, Screen.width, Screen.height));
            RapidBlurEffect.RenderEnd();

            bool isLoad = false;
            // The callback marks loading done, keeps the character, gives it a role camera and
            // hands it to the character control.
            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), delegate (UIPlayer result) { isLoad = true; selfCharacter = result; selfCharacter.CreateRoleCamera();  characterCtrl.TargetPlayer = selfCharacter;}, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, false, true, true);
            // Polls once per frame until the callback fires; until then the wait message stays up
            // and no cells are built.
            while (!isLoad)
            {
                yield return null;
            }

            UIMessageMgr.ShowMsgWait(false, "");
            // Cells are built only after the character exists, so group actions that change
            // costumes have a target.
            InitCell();
            Messenger.Broadcast("EnterClothGroups");
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // References from this show are dropped; the character is destroyed and the captured
            // backdrop texture freed, so the next show creates both again.
            bagFittingCloths = null;
            characterCtrl.TargetPlayer = null;
            if (selfCharacter != null)
            {
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
            }
            if (tx_BG.mainTexture != null)
            {
                UnityEngine.Object.Destroy(tx_BG.mainTexture);
                tx_BG.mainTexture = null;
            }
            for (int i = 0, count = clothGroupList.Count; i < count; ++i)
            {
                clothGroupList[i].OnHide();
            }
            // Pairs with the "EnterClothGroups" broadcast sent at the end of the show coroutine.
            Messenger.Broadcast("ExitClothGroups");
        }

        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnSaveGroup(GameObject go)
        {
            // Rejects both the no-selection sentinel and a selected ID that no longer exists in
            // the group data.
            if (curSelectGroupID == byte.MaxValue || !CSingleton<ClientClothGroups>.Singleton.ClothGroups.ContainsKey(curSelectGroupID))
            {
                UIMessageMgr.ShowMessageTipsById(Localization.Get("请先选择需要保存的搭配位!"));

                return;
            }
            // Sends the current fitting-room outfit for the selected group; the UI refreshes later
            // in the response handlers, not here.
            CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(bagFittingCloths.GetConvertClothGroupInfo(), curSelectGroupID);

        }

        /// <summary>
        /// 使用
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBtnUseGroup(GameObject go)
        {
            // Same guard as Save, so Use never sends the sentinel or an unknown ID.
            if (curSelectGroupID == byte.MaxValue || !CSingleton<ClientClothGroups>.Singleton.ClothGroups.ContainsKey(curSelectGroupID))
            {
                UIMessageMgr.ShowMessageTipsById(Localization.Get("请先选择需要使用的搭配位!"));
                return;
            }
            
            // The result arrives through OnSelectClothGroupRes.
            CSingleton<ClientClothGroups>.Singleton.SelectClothGroup(curSelectGroupID);
        }

        private void InitCell()
        {
            // Copies the groups and sorts them by ascending groupID, so cells appear in ID order:
            // IDs {2, 0, 1} fill cells 0, 1, 2 with groups 0, 1, 2.
            List<ClientClothGroupData> groupList = new List<ClientClothGroupData>(CSingleton<ClientClothGroups>.Singleton.ClothGroups.Values);
            groupList.Sort((ClientClothGroupData a, ClientClothGroupData b) =>
            {
                return a.groupID.CompareTo(b.groupID);
            });
            // Cells are instantiated only once, so their count is fixed by the group count at that
            // time; later shows index groupList by that count and assume it has not shrunk.
            if (clothGroupList == null)
            {
                clothGroupList = new List<UI_Cell_ClothGroup>();
                for (int indexGroup = 0, count = groupList.Count; indexGroup < count; ++indexGroup)
                {
                    GameObject nextGroupObj = UnityEngine.Object.Instantiate(clothGroupPrefab);
                    nextGroupObj.SetActive(true);
                    UI_Cell_ClothGroup uiClothGroup = nextGroupObj.GetComponent<UI_Cell_ClothGroup>();
                    uiClothGroup.cachedTransform.parent = this.groupCellRoot;
                    uiClothGroup.cachedTransform.localRotation = Quaternion.identity;
                    uiClothGroup.cachedTransform.localScale = Vector3.one;
                    // Stacks the cells downward from the root by groupCellHeight.
                    uiClothGroup.transform.localPosition = new Vector3(0, indexGroup * -groupCellHeight, 0);
                    clothGroupList.Add(uiClothGroup);
                }
            }
            
            for (int indexGroup = 0, count = clothGroupList.Count; indexGroup < count; ++indexGroup)
            {
                clothGroupList[indexGroup].OnShow(groupList[indexGroup], indexGroup);
            }
            groupView.ResetPosition();
            // Selection is cleared whenever the cells are refilled, so Save and Use need a new
            // pick after each show.
            this.curSelectGroupID = byte.MaxValue;
        }

        public UI_Cell_ClothItem GetClothItemCell()
        {
            UI_Cell_ClothItem itemCell = null;
            // An empty pool creates a new inactive cell under the window; the caller must parent
            // and activate it.
            if (clothCellQueue.Count == 0)
            {
                GameObject newObj = GameObject.Instantiate<GameObject>(clothPrefab);
                newObj.transform.parent = this.CachedTransform;
                newObj.SetActive(false);
                itemCell = newObj.GetComponent<UI_Cell_ClothItem>();
            }
            else
            {
                itemCell = clothCellQueue.Dequeue();
            }
            return itemCell;
        }

        public void RecycleClothItemCell(UI_Cell_ClothItem cell)
        {
            // OnHide runs first, then the cell is reparented to the window and disabled before it
            // joins the pool.
            cell.OnHide();
            cell.cachedTransform.parent = this.CachedTransform;
            cell.cachedGameObject.SetActive(false);
            clothCellQueue.Enqueue(cell);
        }

        public void SelectGroup(byte id)
        {
            // Selecting the already-selected group does nothing, so no cell is refreshed.
            if (curSelectGroupID != id)
            {
                this.curSelectGroupID = id;
                for (int i = 0, count = clothGroupList.Count; i < count; ++i)
                {
                    clothGroupList[i].UpdateSelectState(curSelectGroupID);
                }
            }
        }

        public void ChangeGroupName(byte id, string newName)
        {
            // Only sends the request; cell names change in OnUpdateClothGroupNameRes.
            CSingleton<ClientClothGroups>.Singleton.UpDateClothGroupName(newName, id);
        }

        private void OnUpdateClothGroupNameRes(byte groupID, string groupName)
        {
            for (int indexGroup = 0, count = clothGroupList.Count; indexGroup < count; ++indexGroup)
            {
                // Every cell receives the response's ID and name, not just one matched here.
                clothGroupList[indexGroup].UpdateGroupName(groupID, groupName);
            }
        }

        private void OnSelectClothGroupRes(bool isSucceed, System.Collections.Generic.List<uint> errorIDs)
        {
            // A failed selection shows nothing and leaves the fitting room and character
            // unchanged.
            if (isSucceed)
            {
                //当选择的组合中有已过期的衣服时弹出过期列表
                if (errorIDs != null && errorIDs.Count > 0)
                {
                    // The overdue popup's handler re-saves the fitting-room outfit to the selected
                    // group.
                    clothOverdueGroup.OnShow(errorIDs, OverdueMessageBoxOnClickedHandle);
                }
                //更新试穿界面
                bagFittingCloths.InitData();
                selfCharacter.ChangeAllCostumes(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth());
            }

        }

        void OverdueMessageBoxOnClickedHandle()
        {
            // Uses curSelectGroupID as it is when the popup button is clicked.
            CSingleton<ClientClothGroups>.Singleton.UpdateClothGroup(bagFittingCloths.GetConvertClothGroupInfo(), curSelectGroupID);
        }

        private void OnUpdateCurrentClothGroupRes(bool result)
        {
            if (result)
            {
                // Only the cell whose GroupID equals the current group is rebuilt, and the loop
                // stops at the first match.
                byte currentID = CSingleton<ClientClothGroups>.Singleton.CurGroupID;
                for (int indexGroup = 0, count = clothGroupList.Count; indexGroup < count; ++indexGroup)
                {
                    if (clothGroupList[indexGroup].GroupID == currentID)
                    {
                        clothGroupList[indexGroup].OnHide();
                        clothGroupList[indexGroup].OnShow(CSingleton<ClientClothGroups>.Singleton.ClothGroups[currentID], indexGroup);
                        // Reapplies this window's selection after OnHide and OnShow have rebuilt
                        // the cell.
                        clothGroupList[indexGroup].UpdateSelectState(this.curSelectGroupID);
                        break;
                    }
                }
                // The fitting room is reinitialised after the cell refresh, and the success tip
                // follows.
                bagFittingCloths.InitData();
                UIMessageMgr.ShowMessageTipsById(Localization.Get(Localization.Get("形象保存成功！")));
            }
        }

        private void OnUpdateClothGroupByIDRes(byte groupID)
        {
            // Same rebuild as above, but for the ID in the response rather than the current group.
            for (int indexGroup = 0, count = clothGroupList.Count; indexGroup < count; ++indexGroup)
            {
                if (clothGroupList[indexGroup].GroupID == groupID)
                {
                    clothGroupList[indexGroup].OnHide();
                    clothGroupList[indexGroup].OnShow(CSingleton<ClientClothGroups>.Singleton.ClothGroups[groupID], indexGroup);
                    clothGroupList[indexGroup].UpdateSelectState(this.curSelectGroupID);
                    break;
                }
            }
            // Shown after the loop whether or not any cell matched the ID.
            UIMessageMgr.ShowMessageTipsById(Localization.Get(Localization.Get("形象保存成功！")));
        }
    } 
}
