using System;
using Common.Messenger;
using Modules.UI;
using UnityEngine;
using UYooAsset;
using Xunit;
using YooAsset;

namespace Game.Tests
{
    /// <summary>
    /// The window framework as the game joins it: windows opened through UIManager on their
    /// placeholder prefabs under the UI root, the message windows, and the Messenger.
    /// </summary>
    public class FrameworkTests : IDisposable
    {
        /// <summary>Loads through a package of the asset stand-in, as the asset manager's loader does.</summary>
        sealed class PackageLoader : YooAssetLoadAot
        {
            static ResourcePackage s_Package;

            public PackageLoader()
            {
                YooAssets.Initialize();
                if (s_Package == null)
                    s_Package = YooAssets.CreatePackage("FrameworkTests");
            }

            public override void LoadAsync(string path, PackageType packagePype, Action<AssetOperationHandle> callback, bool askRetryOnFail = false)
            {
                s_Package.LoadAssetAsync<UnityEngine.Object>(path).Completed += callback;
            }

            public override void LoadSync(string path, PackageType packagePype, Action<AssetOperationHandle> callback, bool askRetryOnFail = false)
            {
                callback(s_Package.LoadAssetSync<UnityEngine.Object>(path));
            }

            public override void LoadSceneAsync(string path, PackageType packagePype, Action<SceneOperationHandle> callback, bool askRetryOnFail = false)
            {
                throw new NotSupportedException();
            }

            public override AllAssetsOperationHandle LoadAllSync<TObject>(string path, PackageType packagePype)
            {
                return s_Package.LoadAllAssetsSync<TObject>(path);
            }

            public override void UnloadAllAssets(PackageType package = PackageType.AllPackageType)
            {
                s_Package.UnloadUnusedAssets();
            }
        }

        readonly GameObject m_UIRoot;

        public FrameworkTests()
        {
            YooAssetLoadAot.Single = new PackageLoader();
            m_UIRoot = new GameObject("UI Root", typeof(UIRoot));
            new GameObject("Camera", typeof(Camera), typeof(UICamera)).transform.SetParent(m_UIRoot.transform, false);
        }

        public void Dispose()
        {
            UIManager.CleanAllWnd();
            UnityEngine.Object.DestroyImmediate(m_UIRoot);
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                EngineLoop.Frame(0.1f);
        }

        [Fact]
        public void AWindowOpensOnItsPlaceholderPrefabAndItsCloseButtonHidesIt()
        {
            UI_BabyCloseDetailWnd.Create();

            var wnd = UIManager.GetUIWnd(UIFlag.ui_baby_close_detail);
            Assert.IsType<UI_BabyCloseDetailWnd>(wnd);
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_baby_close_detail));
            Assert.Same(m_UIRoot.transform.Find("Camera"), wnd.transform.parent);
            // OnShowWnd shrank the root for the show animation.
            Assert.Equal(0.1f, wnd.transform.Find("m_root").localScale.x, 3);

            // InitWndOnAwake wired the close button: it plays the hide animation, then closes.
            Assert.True(UICamera.Click(wnd.transform.Find("m_btnClose").gameObject));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_baby_close_detail));
            Frames(3);
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_baby_close_detail));
            Assert.False(wnd.gameObject.activeSelf);

            // The window is kept: showing it again reuses it.
            UI_BabyCloseDetailWnd.Create();
            Assert.Same(wnd, UIManager.GetUIWnd(UIFlag.ui_baby_close_detail));
            Assert.True(wnd.gameObject.activeSelf);

            UIManager.DestroyWnd(UIFlag.ui_baby_close_detail);
            Assert.Null(UIManager.GetUIWnd(UIFlag.ui_baby_close_detail));
        }

        [Fact]
        public void ShowingAWindowKeepsWhereItCameFromAndHidesWhatTheCallerNames()
        {
            UIManager.ShowUISync(UIFlag.ui_common_tip_panel);
            UIManager.ShowUISync(UIFlag.ui_spirit_feed_help);

            // The detail window comes from the tip panel and replaces it.
            var detail = UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_close_detail, UIFlag.ui_common_tip_panel, false, null, UIFlag.ui_common_tip_panel);
            Assert.Equal(UIFlag.ui_common_tip_panel, detail.PreUIID);
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_common_tip_panel));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_spirit_feed_help));

            // Going back shows where it came from and hides it; with bHideOther every other window
            // goes off the screen, still open, until the window that hid it hides.
            UIManager.ShowUISync(detail.PreUIID, UIFlag.none, true, null, detail.UIID);
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_common_tip_panel));
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_baby_close_detail));
            UIWndBase help = UIManager.GetUIWnd(UIFlag.ui_spirit_feed_help);
            Assert.True(help.IsShowing && !help.gameObject.activeSelf);
            UIManager.HideUIWnd(UIFlag.ui_common_tip_panel);
            Assert.True(help.gameObject.activeSelf);

            // A flag that no window class names (a package's) opens no window.
            Assert.Throws<ArgumentException>(() => UIManager.ShowUISync(UIFlag.common));
        }

        [Fact]
        public void AMessageBoxShowsItsTextAndItsButtonsCloseItAndCallBack()
        {
            string answer = "";
            UIMessageMgr.ShowMessageBoxOKCancel("Sure?", () => answer += "ok", () => answer += "cancel");
            var box = m_UIRoot.transform.Find("Camera/ui_messagebox");
            Assert.True(box.gameObject.activeSelf);
            Assert.Equal("Sure?", box.Find("Content").GetComponent<UILabel>().text);

            Assert.True(UICamera.Click(box.Find("BtnCancel").gameObject));
            Assert.Equal("cancel", answer);
            Assert.False(box.gameObject.activeSelf);

            // A box with only OK hides its cancel button.
            UIMessageMgr.ShowMessageBoxOnlyOK("Done", () => answer += "+ok");
            Assert.False(box.Find("BtnCancel").gameObject.activeSelf);
            Assert.True(UICamera.Click(box.Find("BtnOK").gameObject));
            Assert.Equal("cancel+ok", answer);
        }

        [Fact]
        public void ATimerCallsBackEveryIntervalForItsRepeatsUntilRemoved()
        {
            int calls = 0;
            Common.TimerManager.AddTimerReturn(0.25f, () => calls++, 2);
            var forever = Common.TimerManager.AddTimerReturn(0.5f, () => calls += 100, int.MaxValue);
            for (int i = 0; i < 10; i++)
            {
                EngineLoop.Frame(0.1f);
                Common.TimerManager.Update();
            }
            // Two repeats at 0.25 s, then the second timer at 0.5 s and 1 s.
            Assert.Equal(202, calls);
            Common.TimerManager.Remove(forever);
            for (int i = 0; i < 10; i++)
            {
                EngineLoop.Frame(0.1f);
                Common.TimerManager.Update();
            }
            Assert.Equal(202, calls);
        }

        [Fact]
        public void ATabRowKeepsOneTabSelectedAndTellsWhichWasChosen()
        {
            var row = new GameObject("Tabs");
            row.SetActive(false);
            var tags = row.AddComponent<UI_TagManager>();
            for (int i = 0; i < 3; i++)
            {
                var cell = new GameObject("Tab" + i);
                cell.transform.SetParent(row.transform, false);
                tags.TagArray.Add(new UI_TagManager.TagData { m_Cell = cell.AddComponent<UI_TagCell>() });
            }
            row.transform.SetParent(m_UIRoot.transform, false);
            row.SetActive(true);
            int chosen = -1;
            tags.onChooseHandle += index => chosen = index;

            Assert.True(UICamera.Click(tags.TagArray[2].m_Cell.gameObject));
            Assert.Equal(2, chosen);
            tags.SetSelectedIndex(0);
            Assert.Equal(2, chosen);
            Assert.Equal(0, tags.SelectedIndex);
        }

        [Fact]
        public void MessengerCallsTheListenersOfAnEventUntilTheyAreRemoved()
        {
            string heard = "";
            Callback<int> first = n => heard += "a" + n;
            Callback<int> second = n => heard += "b" + n;
            Messenger<int>.AddListener("TestEvent", first);
            Messenger<int>.AddListener("TestEvent", second);
            Messenger<int>.Broadcast("TestEvent", 1);
            Messenger<int>.RemoveListener("TestEvent", first);
            Messenger<int>.Broadcast("TestEvent", 2);
            Assert.Equal("a1b1b2", heard);

            // One event has one signature: another one is refused on adding and on broadcasting.
            Assert.Throws<ArgumentException>(() => Messenger.AddListener("TestEvent", () => { }));
            Assert.Throws<InvalidOperationException>(() => Messenger<string>.Broadcast("TestEvent", "x"));

            Messenger<int>.RemoveListener("TestEvent", second);
            Messenger<int>.Broadcast("TestEvent", 3);
            Messenger.Broadcast("NobodyListens");
            Assert.Equal("a1b1b2", heard);
        }
    }
}
