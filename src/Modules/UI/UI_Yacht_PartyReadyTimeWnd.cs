/*
 * Counts down from 5 to 1 with number sprites, ticking once a second, and closes the window when
 * the count reaches zero. The two background textures load asynchronously on show and are
 * destroyed on hide, so every show loads them again.
 */
using UnityEngine;
using UnityGMClient;
using Common;
using Modules.UI;
using ClientData;

namespace Modules.UI
{
    public class UI_Yacht_PartyReadyTimeWnd : UIWndBase
    {
        [SerializeField] UISprite m_TimerSprite;
        [SerializeField] UITexture m_TxtureBG;
        [SerializeField] UITexture m_TxtureHelper;

        /// <summary>
        /// Reset to 5 each time the window is shown.
        /// </summary>
        private int cdTime = 5;

        private ImageAssetItem bgAsset;
        private ImageAssetItem helperAsset;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_yacht_partyreadytime;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            cdTime = 5;
            ChangeColdDownUI();
            // The first tick comes one second after show and then one every second, so the window
            // stays open for about five seconds.
            InvokeRepeating("ColdDown", 1, 1);

            // Skips loading again if the asset from this show still exists.
            if(null == bgAsset)
            {
                bgAsset = new ImageAssetItem("PartyRoom", "BG_YachtRoom_LoverMore", true, false);
                bgAsset.Load(() => {
                    m_TxtureBG.mainTexture = bgAsset.TexObject;
                });
            }
            if(null == helperAsset)
            {
                helperAsset = new ImageAssetItem("PartyRoom", "BG_YachtRoom_Helper", true, true);
                helperAsset.Load(() => {
                    m_TxtureHelper.mainTexture = helperAsset.TexObject;
                });
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Stops the ticks if the window is hidden early, so ColdDown cannot call Close
            // afterwards.
            CancelInvoke("ColdDown");
            if(null != bgAsset)
            {
                bgAsset.Destroy();
                bgAsset = null;
                m_TxtureBG.mainTexture = null;
            }
            if(null != helperAsset)
            {
                helperAsset.Destroy();
                helperAsset = null;
                m_TxtureHelper.mainTexture = null;
            }
        }

        private void ChangeColdDownUI()
        {
            // Sprite names run from y_num_countdown_5 down to y_num_countdown_1; 0 is never shown
            // because ColdDown closes the window first.
            m_TimerSprite.spriteName = "y_num_countdown_" + cdTime;
        }

        private void ColdDown()
        {
            // Counts 4, 3, 2 and 1 update the sprite; reaching 0 cancels the ticks and closes the
            // window.
            cdTime -= 1;
            if (cdTime <= 0)
            {               
                CancelInvoke("ColdDown");
                Close();
            }
            else
            {
                ChangeColdDownUI();
            }
        }
    }
}
