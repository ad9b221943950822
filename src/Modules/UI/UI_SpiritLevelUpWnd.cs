/*
 * Popup shown when an owned spirit levels up, looked up by the string id passed as the window's
 * extra data. On show it loads the level-up image asynchronously and fills in the new level and
 * two skill icons. Clicks on close are ignored for the first half second. The animation runner
 * starts in OnReadShow, and the loaded image is released when the window hides.
 */
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using UIAnimation;
using Common;
using UIAnimation.Actions;
using ClientData;

namespace Modules.UI
{
    public sealed class UI_SpiritLevelUpWnd : UIWndBase
    {
        [SerializeField] private UILabel lblLevel;
        [SerializeField] private UISprite spTakeSkill;
        [SerializeField] private UISprite spGainSkill;
        [SerializeField] private UITexture txImage;
        [SerializeField] private GameObject btnClose;
        [SerializeField] private ActionRunner runner;

        private ImageAssetItem imageAsset;
        private bool canClose;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_levelup;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            string unisonid = (string)wndData.ExData;
            ClientSpiritData cData = CSingleton<ClientSpirit>.Singleton.GetOwnedSpiritData(unisonid); 
            imageAsset = new ImageAssetItem("SpiritImage/", "Spirit_LevelUp");
            // The texture is assigned in the load callback, so the image may appear after the rest
            // of the window.
            imageAsset.Load(() =>
            {
                txImage.mainTexture = imageAsset.TexObject;
            });
            lblLevel.text = cData.CurrentLevel.ToString();
            // Sprite names use the skill value plus one, so a value of 2 gives "skill_1_3".
            spTakeSkill.spriteName = string.Format("skill_1_{0}", cData.Config.f_PortabilitySkills + 1);
            spGainSkill.spriteName = string.Format("skill_1_{0}", cData.Config.f_GainSkill + 1);
            canClose = false;
            // Calls SetCanClose by name after 0.5 seconds, so renaming that method breaks this
            // call.
            Invoke("SetCanClose", 0.5f);
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            runner.Run();
        }

        void SetCanClose()
        {
            canClose = true;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (null != imageAsset)
            {
                // Clears the texture reference before destroying the asset. Setting the field to
                // null makes a repeated hide skip this block.
                txImage.mainTexture = null;
                imageAsset.Destroy();
                imageAsset = null;
            }
        }

        void OnClickClose(GameObject go)
        {
            // Clicks before the delay set in OnShowWnd are ignored, so a click carried over from
            // the action that opened the window does not close it at once.
            if (canClose)
            {
                UIManager.HideUIWnd(m_UIID);
            }
        }
    }
}
