/*
 * Constellation screen with a scrolling column of star-sign buttons built from star-sign config,
 * plus three side panels (star plate, cloth upgrade, light star), of which one shows at a time.
 * Each show loads the background, registers two messenger listeners and rebuilds the buttons. It
 * then selects the player's current sign, or else the first button, and opens the panel passed as
 * ExData, defaulting to light star. Selecting an open sign asks ClientStarSign to switch signs and
 * shows a wait overlay, which OnChangeCurrStarSignRes clears before refreshing the open panel.
 * Hiding releases the background and removes the listeners.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// Also acts as the handler for its star-sign buttons, receiving their clicks through OnSelect.
    /// </summary>
    public class UI_ConstellationWnd : UIWndBase, UI_ConstellationStarSignWidget.IHandler
    {
        [SerializeField]
        private UI_CommonCurrency m_top;
        [SerializeField]
        private UITexture m_textureBg;
        
        [SerializeField]
        private UI_ConstellationStarSignWidget m_starButtomTemplate;
        [SerializeField]
        private UIScrollView m_scrollStarButtons;
        [SerializeField]
        private UIGrid m_gridStarButtons;
        [SerializeField]
        private UIScrollBar m_starSignBar;
        [SerializeField]
        private UIAnimation.Actions.ActionRunner m_animLeftButtons;

        [SerializeField]
        private UISprite m_btnOpenStarPlate;
        [SerializeField]
        private UISprite m_btnOpenClothesUpgrade;
        [SerializeField]
        private UISprite m_btnOpenLightStar;
        
        [SerializeField]
        private UI_ConstellationStarPlateWidget m_starPlate;
        [SerializeField]
        private UI_ConstellationClothUpgrade m_clothUpgrade;
        [SerializeField]
        private UI_ConstellationLightStarWidget m_lightStar;
        [SerializeField]
        private GameObject BtnHelp;
        
        /// <summary>
        /// Tracks which panel is shown, so ShowWidget can skip repeats and the change-sign response
        /// knows what to refresh.
        /// </summary>
        private SubWindow m_currentSubWindow;
        /// <summary>
        /// Button widgets are kept across shows and reused by index; surplus ones are hidden rather
        /// than destroyed.
        /// </summary>
        private List<UI_ConstellationStarSignWidget> m_starSigns = new List<UI_ConstellationStarSignWidget>();
        private ImageAssetItem m_assetImage;
        
        /// <summary>
        /// Persists across shows, so after reopening, SelectStarSign ignores a reselect of the same
        /// widget.
        /// </summary>
        private UI_ConstellationStarSignWidget m_selectedStarSign;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_constellation;
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            UIEventListener.Get(m_top.BtnClose).onClick = OnClickClose;

            UIEventListener.Get(m_btnOpenStarPlate.gameObject).onClick = OnClickOpenStarPlate;
            UIEventListener.Get(m_btnOpenClothesUpgrade.gameObject).onClick = OnClickOpenClothesUpgrade;
            UIEventListener.Get(m_btnOpenLightStar.gameObject).onClick = OnClickOpenLightStar;
            UIEventListener.Get(BtnHelp).onClick = OnHelpClick;
            
            // Adjusts each corner and side anchor to the device safe area through SafeArea
            // components.
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.RightTop, 
                new List<string> {"CurrencyRoot/Sprite_TopCurrencyBG"});
            SafeArea.AddComponent(transform.Find("Panel_10/Anchor_CL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_10/Anchor_CR"), ESafeArea.Right);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
            }
            
            Messenger<uint>.RemoveListener("OnChangeCurrStarSignRes", OnChangeCurrStarSignRes);
            Messenger<uint>.RemoveListener("InjectStarSandFull", OnInjectStarSandFull);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // A new background asset is created on every show and destroyed in OnHideWnd, so shows
            // and hides must pair up.
            m_assetImage = new ImageAssetItem("UI_BG/", "star_sign_background", true, false);
            m_assetImage.Load(() => {
                m_textureBg.mainTexture = m_assetImage.TexObject;
            });

            // Both listeners are removed again in OnHideWnd, so they are registered on every show.
            Messenger<uint>.AddListener("OnChangeCurrStarSignRes", OnChangeCurrStarSignRes);
            Messenger<uint>.AddListener("InjectStarSandFull", OnInjectStarSandFull);
            
            // 重置星命按钮
            ResetStarSingButtons();

            // 打开窗口时选中当前星座
            UI_ConstellationStarSignWidget selected = null;
            for (int i = 0; i < m_starSigns.Count; ++i)
            {
                // The match uses f_StarSignID, as SelectStarSign does. Both are compared with
                // CurrStarSignID.
                if (m_starSigns[i].Config.f_StarSignID == CSingleton<ClientStarSign>.Singleton.CurrStarSignID)
                {
                    selected = m_starSigns[i];
                    break;
                }
            }

            // Falls back to the first button when no button matches the current sign; this needs
            // at least one star-sign config.
            SelectStarSign(selected == null ? m_starSigns[0] : selected);
             
            // 默认打开魔力星点亮界面
            m_currentSubWindow = SubWindow.None;
            if (wndData != null && wndData.ExData != null)
            {
                // When ExData is given, it must be a boxed SubWindow.
                ShowWidget((SubWindow)wndData.ExData);
            }
            else
            {
                ShowWidget(SubWindow.LightStar);
            }
        }

        // 每次打开界面时需要刷新一次星命按钮
        private void ResetStarSingButtons()
        {
            // Walks the configs in dictionary order and gives button i the i-th config. For each
            // config it reuses button i or instantiates a new one from the template into the grid.
            var starSignEnumerator = Config_t_star_sign.Singleton.configDic.GetEnumerator();
            
            int i = 0;
            int progressCount = 0;
            while (starSignEnumerator.MoveNext())
            {
                var starSignConfig = starSignEnumerator.Current;
                
                // 初始化每个按钮
                UI_ConstellationStarSignWidget ui = null;
                if (i < m_starSigns.Count)
                {
                    ui = m_starSigns[i];
                }
                else
                {
                    ui = m_starButtomTemplate.Instantiate<UI_ConstellationStarSignWidget>(m_gridStarButtons.transform);
                    m_starSigns.Add(ui);
                }
                ui.Reset(m_scrollStarButtons, starSignConfig.Value, this, false);
                ui.Show = true;

                // Counts the open signs to decide how far to pre-scroll the list.
                if (ui.isOpen)
                {
                    ++progressCount;
                }
                
                ++i;
            }

            // Hides buttons left over from a larger config set.
            for (int j = Config_t_star_sign.Singleton.configDic.Count; j < m_starSigns.Count; ++j)
            {
                m_starSigns[j].Show = false;
            }

            // With more than two open signs, the scroll bar moves proportionally. For example, 12
            // buttons and 5 open give count 9 and value (5-2)/9 ≈ 0.33. With two or fewer, the bar
            // is left unchanged.
            if (progressCount > 2)
            {
                int count = m_starSigns.Count - 3;
                m_starSignBar.value = (progressCount - 2) * (1f / count);
            }

            m_gridStarButtons.Reposition();
        }

        private void OnClickClose(GameObject go)
        {
            Close();
            // When the window was opened from the task window, closing returns to it.
            if (PreUIID == UIFlag.ui_task)
                UIManager.ShowUISync(UIFlag.ui_task, UIFlag.none, true, null, UIID);
        }

        private void OnClickOpenStarPlate(GameObject go)
        {
            ShowWidget(SubWindow.StarPlate);
        }

        private void OnClickOpenClothesUpgrade(GameObject go)
        {
            ShowWidget(SubWindow.ClothUpgrade);
        }

        private void OnClickOpenLightStar(GameObject go)
        {
            ShowWidget(SubWindow.LightStar);
        }

        private void OnHelpClick(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_help, UIFlag.ui_help, UIFlag.none, false, HelpType.Constellation, UIFlag.none);
        }

        private void ShowWidget(SubWindow subWindow)
        {
            // Choosing the panel that is already open does nothing, not even a refresh.
            if (m_currentSubWindow == subWindow)
            {
                return;
            }

            m_currentSubWindow = subWindow;
            
            var showStarPlate = subWindow == SubWindow.StarPlate;
            var showClothUpgrade = subWindow == SubWindow.ClothUpgrade;
            var showLightStar = subWindow == SubWindow.LightStar;

            m_starPlate.Show = showStarPlate;
            m_clothUpgrade.Show = showClothUpgrade;
            m_lightStar.Show = showLightStar;

            // The gem-star counter shows only with the star plate and the gold-star counter only
            // with light star; neither shows with cloth upgrade.
            m_top.ObjGemStar.gameObject.SetActive(showStarPlate);
            m_top.ObjGoldStar.gameObject.SetActive(showLightStar);
            
            var activeBG = "btn_bg2";
            var disactiveBG = "btn_bg1";
            // btn_bg2 marks the active tab and btn_bg1 the others.
            m_btnOpenStarPlate.spriteName = showStarPlate ? activeBG : disactiveBG;
            m_btnOpenClothesUpgrade.spriteName = showClothUpgrade ? activeBG : disactiveBG;
            m_btnOpenLightStar.spriteName = showLightStar ? activeBG : disactiveBG;
            
            ResetSubWindow(subWindow);
        }

        private void ResetSubWindow(SubWindow subWindow)
        {
            switch (subWindow)
            {
                case SubWindow.StarPlate:
                    // Relies on m_selectedStarSign being set. OnShowWnd selects a sign before it
                    // shows a panel.
                    m_starPlate.Reset(m_selectedStarSign.Config);
                    break;
                case SubWindow.ClothUpgrade:
                    m_clothUpgrade.Reset();
                    break;
                case SubWindow.LightStar:
                    m_lightStar.Reset(0);
                    break;
                default:
                    // None or an unknown value throws, so m_currentSubWindow must name a real
                    // panel whenever this runs.
                    throw new InvalidOperationException("Unknown sub window: " + subWindow);
            }
        }
        
        void UI_ConstellationStarSignWidget.IHandler.OnSelect(UI_ConstellationStarSignWidget self, Item_t_star_sign config)
        {
            SelectStarSign(self);
        }

        private void SelectStarSign(UI_ConstellationStarSignWidget widget)
        {
            // The early return keeps a repeat click from sending another change request.
            if (m_selectedStarSign == widget)
            {
                return;
            }

            // Finds the player's own data for the clicked sign by matching its ID to the config's
            // f_StarSignID.
            var ownStarSigns = CSingleton<ClientStarSign>.Singleton.ListAllSign;
            ClientStarSignData selectedStarSign = null;
            int i = 0;
            for (; i < ownStarSigns.Count; ++i)
            {
                if (ownStarSigns[i].ID == widget.Config.f_StarSignID)
                {
                    selectedStarSign = ownStarSigns[i];
                    break;
                }
            }

            // Only a sign that is owned and open can be selected; otherwise the selection and
            // button states stay as they were.
            if (selectedStarSign != null && selectedStarSign.IsOpen)
            {
                m_selectedStarSign = widget;
            
                // 选中的按钮切换状态
                for (int j = 0; j < m_starSigns.Count; ++j)
                {
                    var button = m_starSigns[j];
                    button.SetSelectedState(widget == button);
                }

                // The server is asked only when the choice differs from the current sign. The wait
                // overlay shown here is cleared by OnChangeCurrStarSignRes.
                if (selectedStarSign.ID != CSingleton<ClientStarSign>.Singleton.CurrStarSignID)
                {
                    CSingleton<ClientStarSign>.Singleton.ChangeCurrStarSign(selectedStarSign.ID);
                    UIMessageMgr.ShowMsgWait(true, "");
                }

                m_animLeftButtons.Run();
            }
            else
            {
                // For a locked sign, the tip names its prerequisite sign, looked up from
                // f_FrontID.
                uint frontID = widget.Config.f_FrontID;
                var frontStarSignConfig = Config_t_star_sign.Singleton.GetConfig(frontID);
                if (frontStarSignConfig != null)
                {
                    UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("ENeedLightBeforeAllStars"), frontStarSignConfig.f_StarSignName));
                }
                else
                {
                    Debug.LogError("front config is null, id:　" + frontID);
                }
            }
        }

        private void OnChangeCurrStarSignRes(uint msgCode)
        {
            UIMessageMgr.ShowMsgWait(false, "");

            // Code 0 means success and refreshes the open panel for the new sign. Any other code
            // is shown as a localized message keyed by the code's digits.
            if (msgCode == 0)
            {
                ResetSubWindow(m_currentSubWindow);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgCode.ToString()), null, null);
            }
        }

        private void OnInjectStarSandFull(uint starID)
        {
            // 刷新打开状态
            m_lightStar.Reset(starID);
            // When this star's fill completes its whole sign, every button refreshes its lock
            // state.
            if (CSingleton<ClientStarSign>.Singleton.GetStarData(starID).m_SignData.CheckFinished())
            {
                for (int i = 0; i < m_starSigns.Count; ++i)
                {
                    m_starSigns[i].ResetLockObj();
                }
            }
        }
    }
}
