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
            m_Log.Add(type + " " + condition);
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
            Assert.DoesNotContain(m_Log, l => l.StartsWith("Exception"));
        }
    }
}
