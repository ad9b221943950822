/*
 * A head frame picker window opened over the personal info window. OnShowWnd takes the current
 * frame from the HeadFramData passed as extra data, builds the wrap-content rows once, and sizes
 * the list to the ClientPlayer singleton's AllHeadFrame, which InitWndOnAwake reads. Whenever the
 * wrap helper initializes a row, that row gets its index range, the full frame list and this
 * window as click handler. OnClick then updates the selection, and OK sends it as the new head
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using UnityGMClient.Network;

namespace Modules.UI
{
    public class UI_FixHeadFrameWnd : UIWndBase, UI_Cell_HeadFrame.IHandler
    {
        [SerializeField]
        private UITextureEx m_bg;

        [SerializeField]
        private GameObject BtnClose;

        [SerializeField]
        private UISprite m_BtnOk;
        [SerializeField]
        private GameObject prefab;
        [SerializeField]
        private UIWrapContentHelper wrapContentHelp;
        private List<ClientData.HeadFramData> m_HeadFramData;
        private List<UI_Cell_HeadFrameRow> headFrameList = new List<UI_Cell_HeadFrameRow>();
        private ClientData.HeadFramData m_data;
        /// <summary>
        /// Item ID of the selected frame; both OnShowWnd and OnClick store 0 for the default frame.
        /// </summary>
        private UInt32 m_CurrSelectHeadFrame;
        public UInt32 CurrSelectHeadFrame 
        { 
            get
            {
                return m_CurrSelectHeadFrame;
            } 
            set 
            { 
                m_CurrSelectHeadFrame = value;
            }
        }
        public static void Create(ClientData.HeadFramData exData)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_fix_headframe, UIFlag.none, false, exData, UIFlag.none);
        }
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_fix_headframe;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_bg.SetMainTexture("CommonTex/", "panel_bg_new");
            UIEventListener.Get(BtnClose).onClick = OnCloseClick;
            UIEventListener.Get(m_BtnOk.gameObject).onClick = OnOkClick;
            m_HeadFramData = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.AllHeadFrame;
            wrapContentHelp.onInitItem = OnInitializeItem;
        }
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null && wndData.ExData != null)
            {
                m_data = wndData.ExData as ClientData.HeadFramData;
                if (m_data.isDefault)
                {
                    m_CurrSelectHeadFrame = 0;
                }
                else
                {
                    m_CurrSelectHeadFrame = m_data.m_ItemConfig.f_ItemID;
                }
                // Cells are prepared only on the first show; later shows reuse them, and
                // headFrameList keeps one row component per cell in PrepareCell's order.
                if (!wrapContentHelp.WasInitPrefab)
                {
                    List<GameObject> objcet = wrapContentHelp.PrepareCell(prefab);
                    for (int i = 0,count = objcet.Count; i < count; i++)
                    {
                       UI_Cell_HeadFrameRow row = objcet[i].GetComponent<UI_Cell_HeadFrameRow>();
                       headFrameList.Add(row);
                    }
                }

                // The item range is set from the frame count on every show, then all visible rows
                // are refreshed.
                wrapContentHelp.SetItemRange(m_HeadFramData.Count);
                wrapContentHelp.UpdateAllItem();
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }
        private void OnInitializeItem(GameObject go,int wrapIndex,int minIndex,int maxIndex)
        {
            // wrapIndex indexes headFrameList directly, so it must follow the order the cells had
            // in PrepareCell.
            headFrameList[wrapIndex].InitData(minIndex, maxIndex, m_HeadFramData, this);
        }
        public void OnOkClick(GameObject go)
        {
            // Sends the selection even when it equals the current frame, then closes.
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.SendMsgChangeHeadFrame(m_CurrSelectHeadFrame);

            Close();
        }
        public void OnCloseClick(GameObject go)
        {
            Close();
        }

        public void OnClick(UI_Cell_HeadFrame w)
        {
            if (w != null)
            {
                // The default frame can always be selected and maps to 0.
                if (w.Data.isDefault)
                {
                    m_CurrSelectHeadFrame = 0;
                    return;
                }
                // A frame that is not owned shows a localized tip and leaves the previous
                // selection in place.
                if (w.Data.m_Have == 0)
                {
                    UIMessageMgr.ShowMessageTips((global::Localization.Get("此头像框尚未解锁")));
                    return;
                }
                CurrSelectHeadFrame = w.Data.m_ItemConfig.f_ItemID;
            }
        }

    }
}
