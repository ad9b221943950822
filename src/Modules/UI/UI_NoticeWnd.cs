/*
 * Shows the login notice. Create opens the window only while the login window is up, and the
 * window's titles, content and first image come from ClientNotice. The content label is placed 20
 * units below the bottom of the image, and this layout is recomputed when the "OnNoticeImageOK"
 * message reports that the image has arrived. Two background textures are loaded lazily on show
 * and released on hide, so each show reloads them.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;
using UIAnimation.Actions;
using GameNetwork.Proto;


namespace Modules.UI
{
    public class UI_NoticeWnd : UIWndBase
    {
        [SerializeField]
        private UILabel m_LabelTitleUp;
        [SerializeField]
        private UILabel m_LabelTitleMiddle;
        [SerializeField]
        private UILabel m_LabelTitleDown;
        [SerializeField]
        private UILabel m_LabelConten;
        [SerializeField]
        private UITexture m_TextureNotice;
        [SerializeField]
        private UIButton m_ButtonClose;
        [SerializeField]
        private ActionRunner m_ActionRunner;
        [SerializeField]
        private UITexture noticeBgTex;
        [SerializeField]
        private UITexture noticeTitleBgTex;

        private ImageAssetItem bgAssetItem;
        private ImageAssetItem titleBgAssetItem;

        /// <summary>
        /// Does nothing unless ui_login is showing; otherwise it opens the notice above the login
        /// window.
        /// </summary>
        public static void Create()
        {
            if (!UIManager.IsUIShowing(UIFlag.ui_login))
            {
                return;
            }

            UIManager.ShowUISync(UIFlag.ui_login, UIFlag.ui_notice);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_notice;
        }

        protected override void Awake()
        {
            base.Awake();
            EventDelegate.Add(m_ButtonClose.onClick, CloseClick);
        }

        public override void RegisterMessage()
        {
            // This listener pairs with the removal in RemoveMessage and refreshes the image and
            // layout when it arrives.
            Messenger.AddListener("OnNoticeImageOK", OnNoticeImageOK);
        }

        public override void RemoveMessage()
        {
            Messenger.RemoveListener("OnNoticeImageOK", OnNoticeImageOK);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_LabelTitleUp.text = ClientNotice.Singleton.titleUp;
            m_LabelTitleMiddle.text = ClientNotice.Singleton.titleMiddle;
            m_LabelTitleDown.text = ClientNotice.Singleton.titleDown;
            m_LabelConten.text = ClientNotice.Singleton.content;
            m_TextureNotice.mainTexture = ClientNotice.Singleton.textureNotice[0];
            // The label y is the texture y minus the texture height minus 20. For example, a
            // texture at y 100 with height 200 puts the label at y -120.
            m_LabelConten.transform.localPosition = new Vector3(m_LabelConten.transform.localPosition.x,
                m_TextureNotice.transform.localPosition.y - m_TextureNotice.height - 20,
                m_LabelConten.transform.localPosition.z);

            ShowBG();
        }

        private void ShowBG()
        {
            // Each background loads only when its item is null, so it loads once per show until
            // OnHideWnd clears the item.
            if (null == bgAssetItem)
            {
                bgAssetItem = new ImageAssetItem("UI_BG/", "notice_bg2", true);
                bgAssetItem.Load(() =>
                {
                    noticeBgTex.mainTexture = bgAssetItem.TexObject;
                });
            }

            if (null == titleBgAssetItem)
            {
                titleBgAssetItem = new ImageAssetItem("UI_BG/", "notice_bg_title", true);
                titleBgAssetItem.Load(() =>
                {
                    noticeTitleBgTex.mainTexture = titleBgAssetItem.TexObject;
                });
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (null != bgAssetItem)
            {
                bgAssetItem.Destroy();
                bgAssetItem = null;
                noticeBgTex.mainTexture = null;
            }
            if (null != titleBgAssetItem)
            {
                titleBgAssetItem.Destroy();
                titleBgAssetItem = null;
                noticeTitleBgTex.mainTexture = null;
            }
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            // The action runner starts in OnReadShow.
            m_ActionRunner.Run();
        }

        private void OnNoticeImageOK()
        {
            // The image is replaced, and the label is moved using the same rule as OnShowWnd so it
            // follows the new texture height.
            m_TextureNotice.mainTexture = ClientNotice.Singleton.textureNotice[0];
            m_LabelConten.transform.localPosition = new Vector3(m_LabelConten.transform.localPosition.x,
                m_TextureNotice.transform.localPosition.y - m_TextureNotice.height - 20,
                m_LabelConten.transform.localPosition.z);

        }

        private void CloseClick()
        {
            // The window hides itself by its own UIID through the UI manager.
            UIManager.HideUIWnd(UIID);
        }
    }



}
