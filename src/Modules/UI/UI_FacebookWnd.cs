/*
 * Runs the Facebook share-and-like window, showing whether today's share reward has been taken. On
 * show it loads its background texture, and OnReadShow asks ClientFacebook whether the player
 * shared today; the same display is refreshed whenever the OnFacebookSharedTodayHandle message
 * arrives. Sharing goes through the SDK with an image path from the package config, and on success
 * it requests the reward from the server and marks today as shared; the server's reply shows a
 * tip. Hiding releases the background, so the next show loads it again.
 */
using Common;
using static Common.AppInterface;
using Common.Messenger;
using System.Collections.Generic;
using ClientData;
using HotFix_Project;
using UIAnimation;
using UnityGMClient;
using UnityEngine;

namespace Modules.UI
{
    public sealed class UI_FacebookWnd : UIWndBase
    {
        #region UIObjectSign;
        [SerializeField]
        UIButton m_BtnCloseShare;
        [SerializeField]
        UIButton m_BtnShare;
        [SerializeField]
        UIButton m_BtnLike;
        [SerializeField]
        GameObject m_GoShared;
        [SerializeField]
        GameObject m_GoNotShared;
        [SerializeField]
        UI_CurrencyItem[] m_CurrencyItems;
        [SerializeField] 
        private UITexture m_Texture;
        #endregion

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_facebook;
        }

        public override void InitWndOnAwake()
        {
            EventDelegate.Add(m_BtnCloseShare.onClick, MainCloseClick);
            EventDelegate.Add(m_BtnShare.onClick, ShareClick);
            EventDelegate.Add(m_BtnLike.onClick, LikeClick);
            // The server reply handler is registered here in InitWndOnAwake, not in
            // RegisterMessage, so it is not removed by RemoveMessage.
            ClientHandle.GetFacebookShareRewardRes(OnGetFacebookShareRewardRes);
        }

        private ImageAssetItem imageAssetNormalItem;
        public override void OnShowWnd( UIWndData wndData )
        {
            base.OnShowWnd(wndData);
            // The null check avoids a second load while shown; OnHideWnd destroys and nulls the
            // asset, so every new show loads it again.
            if (imageAssetNormalItem == null)
            {
                imageAssetNormalItem = new ImageAssetItem("UI_BG/", "facebookshare");
                imageAssetNormalItem.Load(() =>
                {
                    m_Texture.mainTexture = imageAssetNormalItem.TexObject;
                });
            }
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            ShowRewards(ClientFacebook.Singleton.GetIsSharedToday());
        }

        void MainCloseClick()
        {
            UIManager.HideUIWnd(UIID);
        }

        public override void RegisterMessage()
        {
            // Paired with RemoveMessage, which removes the same message name and delegate.
            Messenger<bool>.AddListener("OnFacebookSharedTodayHandle", OnFacebookSharedTodyChange);
        }

        public override void RemoveMessage()
        {
            Messenger<bool>.RemoveListener("OnFacebookSharedTodayHandle", OnFacebookSharedTodyChange);
        }

        void LikeClick()
        {
            Application.OpenURL(PackageConfig.Singleton.GetPackageInfo().facebookPage);
        }
        void ShareClick()
        {
            DraritoSDKManager.Singleton.share(GameConfig.ShareType.PICK, PackageConfig.Singleton.GetPackageInfo().facebookShareImage, sharedSuceess);
        }

        /// <summary>
        /// Runs as the SDK's share completion callback; it passes null to the reward request and
        /// sets the local shared flag without waiting for the server's reply.
        /// </summary>
        void sharedSuceess()
        {
            ClientHandle.SendMsg_Activity_GetFacebookShareReward(null);
            ClientFacebook.Singleton.SetIsSharedToday(true);
        }

        private void InitCallback()
        {
        }

        void OnGetFacebookShareRewardRes(GameMsg_S2C_GetFacebookShareRewardRes res)
        {
            UIMessageMgr.ShowMessageTips(Localization.Get("分享成功，分享奖励已发放！"));
        }

        void OnFacebookSharedTodyChange(bool _data)
        {
            ShowRewards(_data);
        }

        void ShowRewards(bool _data)
        {
            if (_data == true)
            {
                m_GoShared.SetActive(true);
                m_GoNotShared.SetActive(false);
            }
            else
            {
                m_GoShared.SetActive(false);
                m_GoNotShared.SetActive(true);
                // Rewards come from facebook config entry 1, and each parsed reward fills the
                // currency item at the same index, so m_CurrencyItems needs at least as many
                // entries as there are rewards; e.g. three rewards use items 0 to 2, and any later
                // items keep what they showed before.
                List<GameHelper.RewardItem> grids = GameHelper.ParseRewards(Config_t_facebook.Singleton.GetConfig(1).f_RewardID);
                for (int i = 0; i < grids.Count; i++)
                {
                    m_CurrencyItems[i].Show(grids[i]);
                }
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (imageAssetNormalItem != null)
            {
                imageAssetNormalItem.Destroy();
                imageAssetNormalItem = null;
            }

            m_Texture.mainTexture = null;
        }
    }
}
