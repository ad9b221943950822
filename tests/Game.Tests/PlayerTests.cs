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
    /// What the jobs' tests share: as the player does, the first scene's objects and Main, run
    /// against a server stand-in of the test's own; the log; the user's clicks and typing; the way
    /// from the login to the world.
    /// </summary>
    public abstract class PlayerTests : IDisposable
    {
        protected readonly GameServer.GameServer m_Server = new GameServer.GameServer(0);
        protected readonly List<string> m_Log = new List<string>();
        readonly GameObject m_UIRoot;
        readonly GameObject m_Main;
        readonly HashSet<Transform> m_RootsBefore = new HashSet<Transform>();

        protected PlayerTests()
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
            // No role's data (items, goods, ...) is left from another test's login, nor a window
            // that another test's room left to open on the way back to the world.
            Main.ClearData();
            UI_WorldWnd.NEEDOPENUI = UIFlag.none;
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
        protected static bool FramesUntil(Func<bool> done)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 30)
            {
                EngineLoop.Frame(0.05f);
                Thread.Sleep(5);
            }
            return done();
        }

        protected static void Click(UIWndBase wnd, string path)
        {
            Assert.True(UICamera.Click(wnd.transform.Find(path).gameObject), path);
        }

        protected static void Enter(UIWndBase wnd, string path, string text)
        {
            Click(wnd, path);
            Assert.True(UICamera.Type(text), path);
        }

        /// <summary>
        /// From the login window, registers the account, makes its role and waits for the world.
        /// </summary>
        protected void ReachTheWorld(string account)
        {
            Assert.True(FramesUntil(() => UIManager.IsUIShowing(UIFlag.ui_login)));
            UIWndBase login = UIManager.GetUIWnd(UIFlag.ui_login);
            GameObject platform = login.transform.Find("m_BtnDraritoLogin").gameObject;
            if (platform.activeInHierarchy)
                Click(login, "m_BtnDraritoLogin");
            // Registering logs in; an account without a role makes one first.
            Click(login, "m_BtnRegister");
            Enter(login, "m_InputRegAccount", account);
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
        }
    }
}
