/*
 * Runs the starlight theatre's main window, which switches between a themes view and an albums
 * view within one window. OpenThemes and OpenAlbums open the window with or without a theme in the
 * window data. OnShowWnd requests all album info, shows the player's character, loads the
 * background and then picks the view from that data. The close button steps back from albums to
 * themes before leaving the window. OnHideWnd releases the character and the background and
 * signals the theatre client data with false.
 */
using Common;
using ClientData;
using GameData;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;
using GameData.DynamicData;

namespace Modules.UI
{
    public class UI_StarlightTheatreWnd : UI_AutoSortDepthWnd, ILittleRedPointable
    {
        public static void OpenThemes()
        {
            // A null ExData makes OnShowWnd open on the themes view.
            UIManager.ShowUISync(UIFlag.ui_starlight_theatre, null);
        }

        public static void OpenAlbums(Item_t_perform_theme theme)
        {
            // Passing a theme makes OnShowWnd open directly on that theme's albums, as the song
            // window does when it closes.
            UIManager.ShowUISync(UIFlag.ui_starlight_theatre, theme);
        }

        [SerializeField]
        private GameObject m_buttonClose;
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField]
        private UITexture m_textureBackground;
        [SerializeField]
        private UI_StarlightTheatreThemesWidget m_themesWidget;
        [SerializeField]
        private UI_StarlightTheatreAlbumsWidget m_albumsWidget;
        [SerializeField]
        private GameObject BtnHelp;
        private const string BackgroundImage = "bg_starlight_theatre1";
        private ImageAssetItem m_imageAsset;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_starlight_theatre; }
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            UIEventListener.Get(m_buttonClose).onClick = OnClickClose;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick; ;

            // 安全区域

            // 右上组件
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.RightTop, new List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });
            // 左上组件
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            // 右中心组件
            SafeArea.AddComponent(transform.Find("Panel_17/Theatres/Anchor_RightCenter"), ESafeArea.Right);
            SafeArea.AddComponent(transform.Find("Panel_17/Albums/Anchor_RightCenter"), ESafeArea.Right);
        }

        /// <summary>
        /// Back navigation: from albums it returns to themes. From themes it reopens the window
        /// recorded in PreUIID, or closes this one if none was recorded.
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            if (m_albumsWidget.Show)
            {
                ShowThemes();
            }
            else
            {
                if (PreUIID != UIFlag.none)
                {
                    UIManager.ShowUISync(PreUIID, UIFlag.none, false, null, UIID);
                }
                else
                {
                    Close();
                }
            }
        }
        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.StarlightTheatre);
        }


        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            CSingleton<ClientData.ClientStarlightTheatre>.Singleton.RequestAllAlbumsInfo();
            GameHelper.ShowSelfCharacter(m_CharacterCtrl, null);

            m_imageAsset = new ImageAssetItem("UI_BG/", BackgroundImage, true, false);
            m_imageAsset.Load(() =>
            {
                m_textureBackground.mainTexture = m_imageAsset.TexObject;
            });

            // Anything other than an Item_t_perform_theme, including null, falls back to the
            // themes view.
            var theme = wndData.ExData as Item_t_perform_theme;
            if (theme != null)
            {
                ShowAlbums(theme);
            }
            else
            {
                ShowThemes();
            }
        }

        private void ShowThemes()
        {
            // Only the themes widget is rebuilt here; the albums widget is hidden without being
            // reset.
            m_themesWidget.Reset();
            m_themesWidget.Show = true;
            m_albumsWidget.Show = false;
        }

        public void ShowAlbums(Item_t_perform_theme theme)
        {
            m_albumsWidget.Reset(theme);
            m_themesWidget.Show = false;
            m_albumsWidget.Show = true;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            GameHelper.HideSelfCharacter(m_CharacterCtrl);
            // Guarded and cleared so that a hide without a prior show, or a second hide, does not
            // destroy the asset twice.
            if (null != m_imageAsset)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
            // Skipped when no listener is attached to StarlightTheatreEvent.
            CSingleton<ClientData.ClientStarlightTheatre>.Singleton.StarlightTheatreEvent?.Invoke(false);
        }

        /// <summary>
        /// Red point state comes only from the themes widget.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            return m_themesWidget.GetLittleRedPoint();
        }
    }
}
