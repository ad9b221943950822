/*
 * Hosts the baby seven-piece game. Create refuses to open when the player has no baby. Each show
 * loads the background and calls ResetWnd, which sets the begin button or the finished tip from
 * ClientBaby and readies the game with this window as its handler. When the game reports success
 * through IHandler, the window sends the game id to ClientBaby, and a successful reply resets the
 * window and opens the reward window with the returned items.
 */
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;
using System.Collections.Generic;

namespace Modules.UI
{
    public class UI_BabyGameWnd : UI_AutoSortDepthWnd, UI_SevenPieceGame.IHandler
    {
        [SerializeField] private GameObject m_buttonClose;
        [SerializeField] private UITexture m_textureBg;
        [SerializeField] private UI_SevenPieceGame m_game;
        [SerializeField] private GameObject m_buttonBeginGame;
        [SerializeField] private GameObject m_btnRewardsPreview;
        [SerializeField] private GameObject m_tipGameFinished;

        private Common.ImageAssetItem m_imageAsset;

        protected override UIFlag UIFlag => UIFlag.ui_baby_game;

        public static void Create()
        {
            if (CSingleton<ClientBaby>.Singleton.Babies.Count == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您还没有宝宝，请使用婴儿床孕育"));
                return;
            }
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_game);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            UIEventListener.Get(m_buttonClose).onClick = OnClickClose;
            UIEventListener.Get(m_buttonBeginGame).onClick = OnClickBeginGame;
            UIEventListener.Get(m_btnRewardsPreview).onClick = OnClickRewardsPreview;

            // Keeps the top-left currency anchor inside the screen's left safe area.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"),
                    ESafeArea.Left);

        }

        private void OnClickRewardsPreview(GameObject go)
        {
            UI_BabyRewardsPreviewWnd.Create();
        }

        private void OnClickBeginGame(GameObject go)
        {
            m_game.BeginGame();
            // Hidden so the game cannot be started again until ResetWnd shows it, which it does
            // only while the game is not finished.
            m_buttonBeginGame.SetActive(false);
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The background texture is loaded on each show; OnHideWnd destroys it and sets it to
            // null. The show runs before Start, so a load at start would load it twice.
            if (m_imageAsset == null)
            {
                m_imageAsset = new Common.ImageAssetItem("Baby", "bgBabyGame", true);
                m_imageAsset.Load(() =>
                {
                    m_textureBg.mainTexture = m_imageAsset.TexObject;
                });
            }
            ResetWnd();
        }

        public void ResetWnd()
        {
            var finish = CSingleton<ClientBaby>.Singleton.GameFinished;
            m_buttonBeginGame.SetActive(!finish);
            m_tipGameFinished.SetActive(finish);

            // The handler is registered before Reset, so the game can report success back to this
            // window.
            m_game.Init(this);
            m_game.Reset();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
        }

        private void OnGameSucceedSeverRet(uint msgcode, List<UnityGMClient.RewardItemElem> rewards)
        {
            if (msgcode == 0)
            {
                // On success the window is reset from the finished flag, and the returned rewards
                // are passed to the reward window; a non-zero code is shown in a message box keyed
                // by its number.
                ResetWnd();
                UIManager.ShowUISync(UIFlag.ui_item_reward, exData: rewards);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgcode.ToString()));
            }
        }

        void UI_SevenPieceGame.IHandler.OnGameSucceed()
        {
            // Called by the game on a win; the reply arrives in OnGameSucceedSeverRet.
            CSingleton<ClientBaby>.Singleton.OnGameFinished(m_game.GameID, OnGameSucceedSeverRet);
        }

    }
}
