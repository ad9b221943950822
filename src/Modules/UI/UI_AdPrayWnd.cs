/*
 * Confirmation window for an ad whose config has a description. UI_AdWnd.OnClickAd opens it
 * through Create and passes the ad's AdDataInfo. OnShowWnd reads that info back from the window
 * data to fill in the description, the VIP free-view count and the reward name. Confirm plays the
 * video ad, and a successful view sends the reward request with this window's checkbox and the
 * static UI_AdWnd.m_Option, so the caller must set that option first. Any reward reply closes the
 * window.
 */
using ClientData;
using UnityEngine;
using UnityGMClient;
using Common.Config;
using Common.Messenger;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_AdPrayWnd : UIWndBase
    {
        [SerializeField]
        private UITextureEx m_TexBg;
        [SerializeField]
        private GameObject m_BtnClose;
        [SerializeField]
        private UILabel m_Contents;
        [SerializeField]
        private GameObject m_BtnConfirm;
        [SerializeField]
        private UICheckBox m_Check;
        [SerializeField]
        private UILabel m_LblVipLeftTime;
        [SerializeField]
        private UILabel m_LblReward;

        private AdDataInfo m_AdDataInfo;

        public static void Create(AdDataInfo adDataInfo)
        {
            UIManager.ShowUISync(UIFlag.ui_ad, UIFlag.ui_ad_pray, UIFlag.none, false, adDataInfo, UIFlag.none);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_ad_pray;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = OnClickClose;
            UIEventListener.Get(m_BtnConfirm).onClick = OnClickConfirm;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_GetActivityADRewardRes>.AddListener(MessengerName.Str_GetActivityADRewardRes, ADRewardRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_GetActivityADRewardRes>.RemoveListener(MessengerName.Str_GetActivityADRewardRes, ADRewardRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData must be the AdDataInfo given to Create; the cast and the field reads below
            // fail on any other value.
            m_AdDataInfo = (AdDataInfo)wndData.ExData;
            m_TexBg.SetMainTexture("CommonTex/", "panel_bg_new");
            m_Contents.text = m_AdDataInfo.m_AdConfig.m_strDesc;
            // The checkbox is shown whatever the VIP level, but the VIP path is requested only
            // when m_nVIPLeft is above zero.
            m_Check.gameObject.SetActive(true);
            m_LblVipLeftTime.text = string.Format(Localization.Get("VIP特权免广告({0}次)"), m_AdDataInfo.m_nVIPLeft.ToString());
            m_LblReward.text = m_AdDataInfo.m_AdConfig.m_strName;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        private void OnClickConfirm(GameObject go)
        {
            UIMessageMgr.ShowMsgWait(true);
            DraritoSDKManager.Singleton.ShowVideoAds(((EADType)m_AdDataInfo.m_nType).ToString());
            // The listener is set after the video starts and cleared inside its own callback, so
            // it handles one result; the wait mask closes on success and on failure alike.
            DraritoSDKManager.Singleton.ListenAdVideoShow(delegate (bool result)
            {
                if (result)
                {
                    CSingleton<ClientActivity>.Singleton.SendGetActivityADReward(m_AdDataInfo.m_AdConfig.m_nID, (m_Check.value && m_AdDataInfo.m_nVIPLeft > 0), UI_AdWnd.m_Option);
                }
                DraritoSDKManager.Singleton.ListenAdVideoShow(null);
                UIMessageMgr.ShowMsgWait(false);
            });
        }

        /// <summary>
        /// Closes on any reward reply without checking which ad it was for; UI_AdWnd instances
        /// apply the reply's data.
        /// </summary>
        private void ADRewardRes(GameMsg_S2C_GetActivityADRewardRes msg)
        {
            Close();
        }
    }
}
