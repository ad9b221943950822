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
    public class StartTests : IDisposable
    {
        readonly GameServer.GameServer m_Server = new GameServer.GameServer(0);
        readonly GameObject m_UIRoot;
        readonly GameObject m_Main;
        readonly List<string> m_Log = new List<string>();
        readonly HashSet<Transform> m_RootsBefore = new HashSet<Transform>();

        public StartTests()
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "assets", "data")))
                dir = Path.GetDirectoryName(dir);
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dir, "assets"));
            PlayerPrefs.DeleteAll();
            // As in a fresh process: the start waits for the tables it loads (another test may
            // have loaded the system settings).
            typeof(Config_t_system_config).GetProperty("Singleton").SetValue(null, null);
            typeof(CSingleton<UYooAsset.YooAssetMgr>).GetField("s_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.parent == null)
                    m_RootsBefore.Add(t);
            m_Server.Start();
            CSingleton<ClientServer>.Singleton.UpdateData("[{\"id\":1,\"ip\":\"127.0.0.1\",\"port\":" + m_Server.Port + "}]");
            Application.logMessageReceived += Keep;
            m_UIRoot = new GameObject("UI Root", typeof(UIRoot));
            new GameObject("Camera", typeof(Camera), typeof(UICamera)).transform.SetParent(m_UIRoot.transform, false);
            m_Main = new GameObject("Main", typeof(Main));
        }

        public void Dispose()
        {
            Application.logMessageReceived -= Keep;
            UIManager.CleanAllWnd();
            // The world that the start loaded goes with it.
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t != null && t.parent == null && !m_RootsBefore.Contains(t))
                    UnityEngine.Object.DestroyImmediate(t.gameObject);
            // The connection goes too, and what it still brought in.
            Common.AppInterface.ClientHandle.DisConnect();
            m_Server.Stop();
            Thread.Sleep(100);
            UnityGMClient.Network.XLuaGameMsgBase late;
            while (CSingleton<UnityGMClient.Network.CGameClient>.Singleton.msgQueue.TryDequeue(out late)) { }
        }

        void Keep(string condition, string stackTrace, LogType type)
        {
            m_Log.Add(type + " " + condition + (type == LogType.Exception ? " " + stackTrace.Split('\n')[0] : ""));
        }

        /// <summary>Runs frames, giving the server's replies time to come, until done or 30 s.</summary>
        static bool FramesUntil(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++)
            {
                EngineLoop.Frame(0.05f);
                Thread.Sleep(5);
            }
            return done();
        }

        static void Click(UIWndBase wnd, string path)
        {
            Assert.True(UICamera.Click(wnd.transform.Find(path).gameObject), path);
        }

        static void Enter(UIWndBase wnd, string path, string text)
        {
            Click(wnd, path);
            Assert.True(UICamera.Type(text), path);
        }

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

            ReachTheWorld(login);
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }

        /// <summary>Registers an account from the login window, makes its role and waits for the world.</summary>
        void ReachTheWorld(UIWndBase login)
        {
            // Registering logs in; an account without a role makes one first.
            Click(login, "m_BtnRegister");
            Enter(login, "m_InputRegAccount", "player01");
            Enter(login, "m_InputRegPassword", "secret01");
            Click(login, "m_BtnRegConfirm");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_create_role)));
            Assert.True(GameDefineAot.IsLogined);

            // The create window offers a random name; a role chosen on the stage and confirmed is
            // made, and the world loads.
            Assert.True(FramesUntil(() => GameObject.Find("Role_1") != null));
            Assert.True(UICamera.Click(GameObject.Find("Role_1")));
            Click(UIManager.GetUIWnd(UIFlag.ui_create_role), "m_BtnSure");
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_world)));
            Assert.NotNull(CSingleton<ClientPlayer>.Singleton.RoleInfo);
            Assert.Equal(10001u, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
        }

        /// <summary>
        /// Under the world window, a tap on the map opens the building under it and a drag scrolls
        /// the map.
        /// </summary>
        [Fact]
        public void ATapOnTheMapOpensTheBuildingUnderItAndADragScrollsIt()
        {
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_login)));
            Click(UIManager.GetUIWnd(UIFlag.ui_login), "m_BtnDraritoLogin");
            ReachTheWorld(UIManager.GetUIWnd(UIFlag.ui_login));
            // The map's art has its buildings' colliders on layer 11; the blank map has none there.
            GameObject well = GameObject.Find("WorldMap2(Clone)/City/Buildings/WishingWell/Collider");
            well.layer = 11;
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

        /// <summary>The windows that do not open yet (issue 12).</summary>
        static readonly HashSet<UIFlag> NotYet = new HashSet<UIFlag>
        {
            // They read more slots of a serialized array or list than a placeholder's hold (as many
            // as the code reads by a fixed index): 4 + 8 seats in a loop, five skill cells by skill
            // type, three assist players (given the content that no code hands it yet).
            UIFlag.ui_marry_room, UIFlag.ui_spirit_skill_preview, UIFlag.ui_starlight_theatre_settlement,
            // The mode buttons are named by their game mode (a click parses the name), and the
            // speed-up item's ID is a serialized field that nothing but the prefab sets.
            UIFlag.ui_select_room, UIFlag.ui_idol_speedup,
            // Its tween field is NGUI's abstract UITweener; which tween the prefab holds is not known.
            UIFlag.ui_courtyard_playerlist,
            // Its master page's control starts on an active placeholder and reads the mentor group
            // that a new role is not in; the master tab is always hidden and no code hides a page,
            // so on the prefab that page is inactive.
            UIFlag.ui_personal_info_new,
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
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_login)));
            Click(UIManager.GetUIWnd(UIFlag.ui_login), "m_BtnDraritoLogin");
            ReachTheWorld(UIManager.GetUIWnd(UIFlag.ui_login));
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
                    UIManager.ShowUISync(flag, UIFlag.ui_world, WindowWalkData.ExData.TryGetValue(flag, out exData) ? exData() : null);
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
