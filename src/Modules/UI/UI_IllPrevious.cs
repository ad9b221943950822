/*
 * Previews one illustrated handbook entry. It shows the entry's provenance text, turns on a tag
 * for each operation attribute of clothing or ornament entries, and dresses a UI character in the
 * entry's compose list for the player's sex. The entry arrives as ExData on show, and a coroutine
 * builds the character asynchronously, waiting for GUIModule.ShowUIPlayer's callback. loadVersion
 * ties each load to the current showing: hiding bumps it and destroys the character, and a
 * callback that arrives after a hide destroys its own result instead of keeping it.
 */
using UnityEngine;
using System.Collections;
using NewPlayer;
using ClientData;
using Common.Messenger;
using System.Collections.Generic;
using static Common.AppInterface;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IllPrevious : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private GameObject BtnClose;
        [SerializeField]
        private UILabel Tip;
        [SerializeField]
        private Transform TipTrans;
        [SerializeField]
        private UICharacterTextureCtrl textureCtrl;
        [SerializeField]
        private UIGrid uiGrid;
        [SerializeField]
        private Transform CanTake;
        [SerializeField]
        private Transform CanSingleFly;
        [SerializeField]
        private Transform CanDoubleFly;
        [SerializeField]
        private Transform CanSingleRide;
        [SerializeField]
        private Transform CanDoubleRide;
        [SerializeField]
        private Transform CanHuanShen;
        [SerializeField]
        private Transform CanHuanHua;
        [SerializeField]
        private Transform CanHeTi;

        UIPlayer player = null;
        /// <summary>
        /// Incremented on each hide; a load compares the value it captured against this to tell
        /// whether the window was hidden while the load was pending.
        /// </summary>
        int loadVersion = 0;

        /// <summary>
        /// Entry being previewed. It keeps the previous entry when a show carries no ExData, and
        /// LoadCharacter reads it either way.
        /// </summary>
        Item_t_Illustratedhandbook config;
        protected override UIFlag UIFlag 
        {
            get { return UI.UIFlag.ui_illprevious; }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(BtnClose).onClick = OnCloseClick;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                Item_t_Illustratedhandbook config = (Item_t_Illustratedhandbook)wndData.ExData;
                this.config = config;
                // A null or empty provenance text hides the whole tip block instead of showing an
                // empty label.
                if (string.IsNullOrEmpty(config.f_ProvenanceDescription))
                {
                    TipTrans.gameObject.SetActive(false);
                }
                else
                {
                    TipTrans.gameObject.SetActive(true);
                    Tip.text = config.f_ProvenanceDescription;
                }
                InitTag();
            }

            // Runs on the shared UICoroutine host rather than on this window, which is why the
            // load callback checks loadVersion itself.
            UICoroutine.uiCoroutine.StartCoroutine(LoadCharacter());

        }

        void InitTag()
        {
            // All tags are hidden first so tags from a previously shown entry do not remain;
            // entries of other types end with every tag hidden.
            CanTake.gameObject.SetActive(false);
            CanSingleFly.gameObject.SetActive(false);
            CanDoubleFly.gameObject.SetActive(false);
            CanSingleRide.gameObject.SetActive(false);
            CanDoubleRide.gameObject.SetActive(false);
            CanHuanShen.gameObject.SetActive(false);
            CanHuanHua.gameObject.SetActive(false);
            CanHeTi.gameObject.SetActive(false);
            if (config.f_Type == (uint)ClientIllustratedType.IT_Clothing ||
               config.f_Type == (uint)ClientIllustratedType.IT_Ornaments)
            {
                // Each attribute value turns on its matching tag. Values not in the switch are
                // ignored, and duplicates only set the same tag again.
                foreach (var item in config.OperationAttrList)
                {
                    switch (item)
                    {
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_Bag:
                            CanTake.gameObject.SetActive(true);
                            break;
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_SingleFlyAround:
                            CanSingleFly.gameObject.SetActive(true);
                            break;
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_DoubleFlyAround:
                            CanDoubleFly.gameObject.SetActive(true);
                            break;
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_SingleRidingAround:
                            CanSingleRide.gameObject.SetActive(true);
                            break;
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_DoubleRidingAround:
                            CanDoubleRide.gameObject.SetActive(true);
                            break;
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_Trasform:
                            CanHuanShen.gameObject.SetActive(true);
                            break;
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_ChangeHair:
                            CanHuanHua.gameObject.SetActive(true);
                            break;
                        case (int)Communication.DataStruct.EQUIPMENTOperationAttr.e_OperationAttr_ChangeBody:
                            CanHeTi.gameObject.SetActive(true);
                            break;
                    }
                }
                // The grid is laid out again for the tags now shown.
                uiGrid.Reposition();
            }
        }

        IEnumerator LoadCharacter()
        {
            // A wait message covers the load and is taken down once the callback has fired.
            UIMessageMgr.ShowMsgWait(true, "");

            List<ClientItemData> composeItemList = null;
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy)
            {
                composeItemList = config.MaleComposeList;
            }
            else
            {
                composeItemList = config.FeMaleComposeList;
            }
            bool isLoad = false;
            // Captured before the request so the callback can detect a hide that happened in
            // between.
            int version = loadVersion;
            GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, composeItemList, result =>
            {
                isLoad = true;
                if (version != loadVersion)
                {
                    // The window was hidden during the load, so the newly built character is
                    // destroyed and nothing is assigned.
                    GUIModule.PlayerManager.DestroyUICharacter(result.number);
                    return;
                }
                player = result;
                player.CreateRoleCamera();
                textureCtrl.TargetPlayer = player;
            }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, true, true, true);
            // Polls once per frame until the callback sets isLoad, including when the callback
            // discarded its result.
            while (!isLoad)
            {
                yield return null;
            }
            UIMessageMgr.ShowMsgWait(false, "");
        }

        void OnCloseClick(GameObject go)
        {
            Close();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Bumped before cleanup so any load still pending discards its character when it
            // completes.
            loadVersion++;
            if (player != null)
            {
                // The character is destroyed through the player field, which the load callback
                // set.
                GUIModule.PlayerManager.DestroyUICharacter(player.number);
                player = null;
            }
            textureCtrl.TargetPlayer = null;
        }
    }
}
