/*
 * Confirmation window for clearing fish from the aquarium. The player ticks one of the mode check
 * boxes, and the confirm button sends a delete request carrying the fish ids for that mode.
 * chooseState links the handlers: OnModeChoose writes it, and OnClickSure reads it and refuses to
 * send while it is still 0. The window closes from the send callback, or after the player
 * dismisses the message saying there is nothing to clear.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_Aquarium_DelAllFishWnd : UIWndBase
    {

        #region Data
        [SerializeField] private GameObject m_Btn_Close;
        [SerializeField] private UICheckBox[] modeChooseArray;
        [SerializeField] private UITextureEx m_Tex_BG;
        [SerializeField] private GameObject m_Btn_Sure;
        [SerializeField] private GameObject m_Btn_Cancel;
        #endregion

        /// <summary>
        /// 0 means nothing chosen, 1 means the box with mIndex 0, and 2 means any other box.
        /// </summary>
        private int chooseState = 0;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_delallfish;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            for (int i = 0; i < modeChooseArray.Length; i++)
            {
                modeChooseArray[i].onChange = OnModeChoose;
            }
            UIEventListener.Get(m_Btn_Close).onClick = (GameObject x) =>
            {
                Close();
            };
            UIEventListener.Get(m_Btn_Sure).onClick = OnClickSure;
            UIEventListener.Get(m_Btn_Cancel).onClick = (GameObject x) =>
            {
                Close();
            };
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_Tex_BG.SetMainTexture("CommonTex/", "panel_bg");
        }

        private void OnModeChoose(UICheckBox box)
        {
            // Calls for a box turning off are ignored, so chooseState keeps the last mode that was
            // turned on.
            if (!box.value)
            {
                return;
            }
            chooseState = box.mIndex==0?1:2;
           
        }

        private void OnClickSure(GameObject go)
        {
            if(chooseState == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("选择要清除的模式"));
                return;
            }
            // Mode 1 takes the ids from GetAllFishList, and mode 2 takes them from
            // GetHangerFishIDList.
            List<long> list = chooseState== 1 ? CSingleton<ClientFish>.Singleton.GetAllFishList() : CSingleton<ClientFish>.Singleton.GetHangerFishIDList();
            // An empty list is never sent; a message box is shown instead, and the window closes
            // when the player confirms it.
            if (list.Count > 0)
            {
                GameMsg_C2S_DeleteAquarium rMsg = new GameMsg_C2S_DeleteAquarium();
                rMsg.m_nFishIDs = list;
                CSingleton<ClientFish>.Singleton.SendDelFish(rMsg, () =>
                {
                    Close();
                });

            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("没有鱼可以清除"), () =>
                {
                    Close();
                });
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }
    }
}
