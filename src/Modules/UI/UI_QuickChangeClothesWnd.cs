/*
 * Quick cloth-group window. Each show fills the theme widgets with the cloth groups sorted by
 * groupID, a click on the background button hides the window, and hiding calls Destroy on every
 * widget.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using NewPlayer;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_QuickChangeClothesWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_BgBtn;

        [SerializeField]
        private List<UI_ChangeClothThemeWight> clothGroupList;

        private UIPlayer                 selfCharacter;
        private ImageAssetItem           m_imageAsset;
        private ImageAssetItem           m_Elem;
        private byte                     curSelectGroupID = byte.MaxValue;
        private bool                     m_IsShow         = true;
        private bool                     m_ddd            = true;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.m_BgBtn).onClick = this.OnCickBgBtn;
        }
        
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_change_clothes;
        }

        private void OnCickBgBtn(GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
        }

        private void HideGameWnd()
        {
            // Hides only once m_IsShow is false, and the field starts true.
            if (!this.m_IsShow)
            {
                UIManager.HideUIWnd(this.UIID);
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            InitName();
        }

        private void InitName()
        {
            // A fresh copy is taken on each show, so it reflects the current groups. Widget i gets
            // the i-th group by ID, which needs at least as many groups as widgets.
            List<ClientClothGroupData> list = new List<ClientClothGroupData>(CSingleton<ClientClothGroups>.Singleton.ClothGroups.Values);
            list.Sort((ClientClothGroupData a, ClientClothGroupData b) => a.groupID.CompareTo(b.groupID));
            int i = 0;
            int count = this.clothGroupList.Count;
            while (i < count)
            {
                this.clothGroupList[i].OnShow(list[i]);
                i++;
            }
            // byte.MaxValue marks that no group is selected.
            this.curSelectGroupID = byte.MaxValue;
        }

        private void HidePanel()
        {
            // Clears m_IsShow so HideGameWnd actually hides the window.
            this.m_IsShow = false;
            this.HideGameWnd();
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // m_IsShow is not set back to true in OnShowWnd, so after the first hide, HideGameWnd
            // hides right away.
            this.m_IsShow = false;
            int i     = 0;
            int count = this.clothGroupList.Count;
            while (i < count)
            {
                this.clothGroupList[i].Destroy();
                i++;
            }
        }
    }
}
