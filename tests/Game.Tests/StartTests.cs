using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start as the player meets it, against the server stand-in: Main opens the login window;
    /// an unknown account is refused; a new account registers, makes its role and reaches the
    /// world window.
    /// </summary>
    public class StartTests : PlayerTests
    {
        [Fact]
        public void TheStartOpensTheLoginAndANewAccountMakesItsRoleAndReachesTheWorld()
        {
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_login)));
            UIWndBase login = UIManager.GetUIWnd(UIFlag.ui_login);

            // An account the server does not know is refused, and the player stays at the login.
            Click(login, "m_BtnDraritoLogin");
            Enter(login, "m_InputLoginAccount", "nobody01");
            Enter(login, "m_InputLoginPassword", "secret01");
            Click(login, "m_BtnLogin");
            string refused = "Log [Tips] " + Localization.Get(GameServer.GameServer.Code_NoAccount.ToString());
            Assert.True(FramesUntil(() => m_Log.Contains(refused)));
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_create_role));

            ReachTheWorld("player01");
            Assert.Equal(10001u, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// Under the world window, a tap on the map opens the building under it and a drag scrolls
        /// the map.
        /// </summary>
        [Fact]
        public void ATapOnTheMapOpensTheBuildingUnderItAndADragScrollsIt()
        {
            ReachTheWorld("player01");
            GameObject well = GameObject.Find("WorldMap2(Clone)/City/Buildings/WishingWell/Collider");
            Assert.True(UICamera.Click(well));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_wishingwell)));
            for (int i = 0; i < 5; i++)
                EngineLoop.Frame(0.05f);

            UIManager.HideUIWnd(UIFlag.ui_wishingwell);
            Transform city = GameObject.Find("WorldMap2(Clone)/City").transform;
            float x = city.localPosition.x;
            Assert.True(UICamera.Drag(well, new Vector2(-30, 0)));
            EngineLoop.Frame(0.05f);
            Assert.True(city.localPosition.x < x);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>
        /// The settings, with the first entry's check-in left open: the timing tab shows its page,
        /// whose step is kept; logging out closes every window and the map and reaches the login,
        /// where the same account logs in again.
        /// </summary>
        [Fact]
        public void TheTimingTabKeepsItsStepAndLoggingOutReachesTheLoginWhereTheAccountLogsInAgain()
        {
            ReachTheWorld("player01");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_checkin)));
            Assert.True(UICamera.Click("m_BtnPersonalInfo"));
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_personal_info_new)));
            UIWndBase info = UIManager.GetUIWnd(UIFlag.ui_personal_info_new);
            EngineLoop.Frame(0.05f);
            Click(info, "m_TagManager/Setting");
            Click(info, "m_UISettingCtrl/m_SettingTag/AdjustSetting");
            Click(info, "m_UISettingCtrl/m_SettingAdjust/btnAdd");
            Assert.Equal(10, CSingleton<ClientSetting>.Singleton.BubbleOffsetTime);
            // The metronome beats a while.
            for (int i = 0; i < 30; i++)
                EngineLoop.Frame(0.05f);

            Click(info, "m_UISettingCtrl/m_SettingTag/BaseSetting");
            Click(info, "m_UISettingCtrl/m_SettingBase/m_BtnQuitGame");
            Assert.True(UICamera.Click("BtnOK"));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_login));

            UIWndBase login = UIManager.GetUIWnd(UIFlag.ui_login);
            Assert.True(FramesUntil(() => login.transform.Find("m_BtnDraritoLogin").gameObject.activeInHierarchy));
            Click(login, "m_BtnDraritoLogin");
            Click(login, "m_BtnLogin");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_world)));
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>The windows that do not open on their view or placeholder, which no job reaches.</summary>
        static readonly HashSet<UIFlag> NotYet = new HashSet<UIFlag>
        {
            // It reads three assist players from the content that no code hands it yet, so no job
            // reaches it.
            UIFlag.ui_starlight_theatre_settlement,
            // No code opens it (only the preload list names it), so no job reaches it; its tween
            // field is NGUI's abstract UITweener, and which tween the prefab holds is not known.
            UIFlag.ui_courtyard_playerlist,
        };

        /// <summary>
        /// From the world, every flag that a window class names opens from the world window on its
        /// placeholder prefab, with the data its callers hand it (WindowWalkData), and closes again
        /// (but for those NotYet names); a flag that no
        /// window class names (a package) is refused.
        /// </summary>
        [Fact]
        public void EveryWindowOpensFromTheWorldAndClosesAgain()
        {
            ReachTheWorld("player01");
            List<string> faults = new List<string>();
            int windows = 0;
            foreach (UIFlag flag in Enum.GetValues(typeof(UIFlag)))
            {
                if (flag == UIFlag.none || flag == UIFlag.ui_world || UIManager.IsUIShowing(flag))
                    continue;
                int before = faults.Count;
                List<UIFlag> shown = new List<UIFlag>();
                foreach (UIFlag other in Enum.GetValues(typeof(UIFlag)))
                    if (UIManager.IsUIShowing(other))
                        shown.Add(other);
                m_Log.Clear();
                Func<object> exData;
                try
                {
                    UIFlag package;
                    UIManager.ShowUISync(WindowWalkData.Package.TryGetValue(flag, out package) ? package : flag, flag, UIFlag.ui_world, false,
                        WindowWalkData.ExData.TryGetValue(flag, out exData) ? exData() : null);
                }
                catch (ArgumentException e) when (e.Message == "No window class names the flag " + flag)
                {
                    continue;
                }
                catch (Exception e)
                {
                    faults.Add(flag + " shows: " + e);
                }
                windows++;
                // It shows a moment, as its models load.
                for (int i = 0; i < 5; i++)
                    EngineLoop.Frame(0.05f);
                // The window closes, and any window it opened with it.
                try
                {
                    foreach (UIFlag other in Enum.GetValues(typeof(UIFlag)))
                        if (UIManager.IsUIShowing(other) && !shown.Contains(other))
                            UIManager.HideUIWnd(other);
                }
                catch (Exception e)
                {
                    faults.Add(flag + " closes: " + e);
                }
                EngineLoop.Frame(0.05f);
                if (UIManager.IsUIShowing(flag))
                    faults.Add(flag + " stays");
                faults.AddRange(m_Log.FindAll(l => l.StartsWith("Exception")).ConvertAll(l => flag + ": " + l));
                // A window that does not open yet is still loaded, as the windows it opens read it.
                if (NotYet.Contains(flag))
                    faults.RemoveRange(before, faults.Count - before);
            }
            Assert.True(faults.Count == 0, string.Join("\n", faults));
            Assert.True(windows > 300, windows + " windows");
        }
    }
}
