/*
 * Window listing idol-road activity tabs, each with a countdown. On awake it loads two background
 * textures, hides every tab and fills the tab names from activity configs. While shown, it polls
 * once a second and shows the tabs whose activity is open at the server time. Any visibility
 * change repositions the grid, and a tab that closes shuts the window. OnHideWnd stops the
 * polling, and OnDestroy releases both textures.
 */
using UnityEngine;
using System.Text;
using Common;

namespace Modules.UI
{
    public class UI_IdolActivityWnd : UIWndBase
    {
        [SerializeField]
        UITexture BgTexture;
        [SerializeField]
        UITexture WndTexture;
        [SerializeField]
        GameObject BtnClose;
        [SerializeField]
        UI_TagManager TagManger;
        [SerializeField]
        UIGrid Grid;

        [SerializeField]
        TabItem[] TabArray;

        [SerializeField]
        UILabel TopTitle;

        Common.ImageAssetItem BgAsset;
        Common.ImageAssetItem WndAsset;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_activity;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            // Each asset is created only when its field is null, so it is loaded once per window
            // instance.
            if (null == BgAsset)
            {
                BgAsset = new Common.ImageAssetItem("UI_BG/", "idol_road_festical");

                BgAsset.Load(() =>
                {
                    BgTexture.mainTexture = BgAsset.TexObject;
                });
            }

            if (null == WndAsset)
            {
                WndAsset = new Common.ImageAssetItem("UI_BG/", "idol_road_popwnd");

                WndAsset.Load(() =>
                {
                    WndTexture.mainTexture = WndAsset.TexObject;
                });
            }

            UIEventListener.Get(BtnClose).onClick = (go) =>
            {
                Close();
            };

            // Tabs start hidden, so the first RefreshActivityState treats every open activity as a
            // change and shows it.
            for (int i = 0; i < TabArray.Length; i++)
            {
                TabArray[i].Trans.gameObject.SetActive(false);
            }

            Init();

            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_22/Anchor_TL"), ESafeArea.Left, null);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_22/Anchor_TR"), ESafeArea.Right, new System.Collections.Generic.List<string> { "CurrencyRoot/Sprite_TopCurrencyBG" });

            SafeArea.AddComponent(transform.Find("BgTexture/Anchor_L"), ESafeArea.Left, null);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // The first refresh runs at once, then every second until OnHideWnd cancels it.
            InvokeRepeating("RefreshActivityState", 0, 1);
        }

        void Init()
        {
            // Only the first constant row supplies the title.
            TopTitle.text = Config_t_activity_idolroad_constant.Singleton.Array[0].f_Activity_Name;

            for (int i = 0; i < TabArray.Length; i++)
            {
                // Each tab's Config is resolved once here and reused by every refresh.
                TabArray[i].Config = Config_t_activity.Singleton.GetConfig(TabArray[i].ActivityId);
                TabArray[i].ActivityName1.text = TabArray[i].Config.f_Name;
                TabArray[i].ActivityName2.text = TabArray[i].Config.f_Name;
            }
        }

        void RefreshActivityState()
        {
            for (int i = 0; i < TabArray.Length; i++)
            {
                bool enable = TabArray[i].Config.IsOpen(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime);

                // Visibility changes only on a transition, so the grid is not repositioned on
                // every tick.
                if (TabArray[i].Trans.gameObject.activeSelf != enable)
                {
                    TabArray[i].Trans.gameObject.SetActive(enable);
                    Grid.Reposition();

                    // Closing can only follow a transition to false, which requires a tab that was
                    // visible; a tab that never opened does not close the window.
                    if (enable == false)
                    {
                        Close();
                    }
                }

                if (enable && TabArray[i].Trans.gameObject.activeSelf)
                {
                    // Remaining seconds are the end time minus the server time, both as integers.
                    // For example, 3725 formats as 01:02:05.
                    int count = (int)CommonFunc.ConvertDateTimeInt(TabArray[i].Config.EndTime) - (int)CommonFunc.ConvertDateTimeInt(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime);

                    TabArray[i].TimeLabel1.text = GetTime(count);
                    TabArray[i].TimeLabel2.text = TabArray[i].TimeLabel1.text;
                }
            }
        }

        /// <summary>
        /// Shared by GetTime and cleared on each call, so no new builder is needed on each tick.
        /// </summary>
        StringBuilder builder = new StringBuilder();

        /// <summary>
        /// Hours are not capped at 24: 90000 gives 25:00:00. Negative input produces negative
        /// fields.
        /// </summary>
        string GetTime(int time)
        {
            builder.Remove(0, builder.Length);

            builder.Append(string.Format("{0:D2}:", time / 3600));

            time %= 3600;

            builder.Append(string.Format("{0:D2}:", time / 60));

            time %= 60;

            builder.Append(string.Format("{0:D2}", time));

            return builder.ToString();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            // Stops the polling, so a hidden window no longer updates labels or closes itself.
            if (IsInvoking("RefreshActivityState"))
            {
                CancelInvoke("RefreshActivityState");
            }
        }

        void OnDestroy()
        {
            if (null != BgAsset)
            {
                BgAsset.Destroy();
                BgTexture.mainTexture = null;
            }

            if (null != WndAsset)
            {
                WndAsset.Destroy();
                WndTexture.mainTexture = null;
            }
        }
    }
}
