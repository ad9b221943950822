/*
 * Runs a modal window for creating a dance group, with a blurred snapshot of the screen behind it.
 * Showing the window subscribes to the server's create response and starts a coroutine that
 * captures the screen and fills in the price label. Hiding the window undoes both: it unsubscribes
 * and destroys the captured texture. The OK button checks the price and currency, cleans and
 * validates the typed name, then sends the create request with a wait indicator up. When the
 * response arrives, a success code moves the player into the dance group room, and any other code
 * shows a tip.
 */
namespace Modules.UI
{
    using ClientData;
    using Common;
    using Common.Messenger;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityGMClient;
    using UnityGMClient.Network.Utility;

    public sealed class UI_CreateDanceRegimentWnd : UIWndBase
    {
        [SerializeField]
        private UnityEngine.GameObject closeBtn;
        [SerializeField]
        private UITexture texBG;
        [SerializeField]
        private UnityEngine.GameObject cancelBtn;
        [SerializeField]
        private UnityEngine.GameObject okBtn;
        [SerializeField]
        private UIInput inPut;
        [SerializeField]
        private UILabel priceLbl;

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_create_dance_regiment;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.ClickCloseBtn);
            UIEventListener.Get(this.cancelBtn).onClick = new UIEventListener.VoidDelegate(this.ClickCancelBtn);
            UIEventListener.Get(this.okBtn).onClick = new UIEventListener.VoidDelegate(this.ClickOkBtn);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Pairs with the AddListener in OnShowWnd, so a hidden window stops handling responses
            // and re-showing it does not register a second handler.
            Messenger<GameMsg_S2C_DanceGroup_CreateRes>.RemoveListener("CreateDanceGroupRes", new Callback<GameMsg_S2C_DanceGroup_CreateRes>(this.CreateDanceGroupRes));
            // The snapshot texture is created at runtime by the capture in ShowBlurEffect, so it
            // is destroyed here and cleared before the next show makes a new one.
            if (this.texBG.mainTexture != null)
            {
                UnityEngine.Object.Destroy(this.texBG.mainTexture);
                this.texBG.mainTexture = null;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            Messenger<GameMsg_S2C_DanceGroup_CreateRes>.AddListener("CreateDanceGroupRes", new Callback<GameMsg_S2C_DanceGroup_CreateRes>(this.CreateDanceGroupRes));
            UICoroutine.uiCoroutine.StartCoroutine(this.ShowBlurEffect());
        }

        private IEnumerator ShowBlurEffect()
        {
            RapidBlurEffect.RenderStart();
            // Waiting until the end of the frame lets the blur render before the camera is
            // captured.
            yield return new WaitForEndOfFrame();
            // Captures the full screen from the camera that draws this window's layer.
            this.texBG.mainTexture = CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(base.gameObject.layer), new Rect(0f, 0f, Screen.width, Screen.height));
            RapidBlurEffect.RenderEnd();
            // The price comes straight from the config string, so a value of "300" shows as
            // "x300".
            string text = $"x{CommonFunc.GetSundryConfigByType(SundryType.CreateDGPrice).f_Value}";
            NGUtil.SetLblText(this.priceLbl, text, false);
        }

        private void ClickCloseBtn(UnityEngine.GameObject go)
        {
            base.Close();
        }

        private void ClickCancelBtn(UnityEngine.GameObject go)
        {
            UIManager.HideUIWnd(this.UIID);
        }

        private void ClickOkBtn(UnityEngine.GameObject go)
        {
            Item_t_sundry sundry = CommonFunc.GetSundryConfigByType(SundryType.CreateDGPrice);
            uint price = 0;
            // With no price config entry, the price and currency checks are skipped and creation
            // goes ahead.
            if (sundry != null)
            {
                // A price string that is not an unsigned integer stops the request entirely.
                if (!uint.TryParse(sundry.f_Value, out price))
                {
                    Debug.LogError("string to int is error!!!");
                    return;
                }
                if (!CSingleton<ClientData.ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy((MallCurrencyType) sundry.f_CurrencyType, price, false))
                {
                    return;
                }
            }
            string rawName = this.inPut.value;
            string name = this.inPut.value;
            string sensitiveWord = string.Empty;
            // The emoji-stripped text is written into name, and only that cleaned value is checked
            // and sent.
            CommonFunc.FilterEmoji(rawName, ref name);
            if (string.IsNullOrEmpty(name))
            {
                UIMessageMgr.ShowMessageTipsById("DanceGroup_CreateName");
            }
            else if (FilterSensitiveWords.IsContainSensitiveWords(ref name, out sensitiveWord))
            {
                // The tip names the first sensitive word that was found.
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ContainSensitiveWords"), sensitiveWord));
            }
            else
            {
                CSingleton<ClientDanceRegiment>.Singleton.CreateDanceGroup(name);
                // The wait indicator stays up until CreateDanceGroupRes hides it.
                UIMessageMgr.ShowMsgWait(true, "");
            }
        }

        private void CreateDanceGroupRes(GameMsg_S2C_DanceGroup_CreateRes msg)
        {
            // A message code of 0 means the group was created.
            if (msg.m_nMsgCode.Equals(0u))
            {
                this.EnterDanceGroupRoom();
            }
            else
            {
                // Any other message code is turned into text and used as a message tip id.
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
            // Runs for both outcomes, so the wait indicator from ClickOkBtn is always removed.
            UIMessageMgr.ShowMsgWait(false, "");
        }

        private void EnterDanceGroupRoom()
        {
            Room.RoomParam param = new Room.RoomParam();
            param.m_StageName = ClientDanceRegiment.DanceGroupStageName;
            param.m_StageID = 60001u;
            AppInterface.RoomModule.EnterRoom(Room.eRoomModel.DanceGroup, param);
        }
    }
}
