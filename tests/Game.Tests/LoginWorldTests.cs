using System;
using System.Collections.Generic;
using Modules.UI;
using UnityEngine;
using UYooAsset;
using Xunit;
using YooAsset;

namespace Game.Tests
{
    /// <summary>The screens on the way from the login to the world, and the widgets they share.</summary>
    public class LoginWorldTests : IDisposable
    {
        /// <summary>Loads through a package of the asset stand-in, as the asset manager's loader does.</summary>
        sealed class PackageLoader : YooAssetLoadAot
        {
            static ResourcePackage s_Package;

            public PackageLoader()
            {
                YooAssets.Initialize();
                if (s_Package == null)
                    s_Package = YooAssets.CreatePackage("LoginWorldTests");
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
        readonly List<string> m_Errors = new List<string>();

        public LoginWorldTests()
        {
            YooAssetLoadAot.Single = new PackageLoader();
            m_UIRoot = new GameObject("UI Root", typeof(UIRoot));
            new GameObject("Camera", typeof(Camera), typeof(UICamera)).transform.SetParent(m_UIRoot.transform, false);
            // Async loads that an earlier test left (with no asset driver to step them since) end
            // before this test listens.
            EngineLoop.Frame(0.1f);
            Application.logMessageReceived += KeepError;
        }

        public void Dispose()
        {
            Application.logMessageReceived -= KeepError;
            UIManager.CleanAllWnd();
            UnityEngine.Object.DestroyImmediate(m_UIRoot);
        }

        void KeepError(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Error)
                m_Errors.Add(condition);
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                EngineLoop.Frame(0.1f);
        }

        static GameObject Placeholder(string name)
        {
            var go = UnityEngine.Object.Instantiate((GameObject)EngineLoop.Placeholder(name, typeof(GameObject)));
            go.name = name;
            return go;
        }

        static string Text(UIWndBase wnd, string path)
        {
            return wnd.transform.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheBubbleInfoWindowShowsTheBubbleAndHowManyThePlayerHasAndClosesAfterItsTween()
        {
            var bubble = new Item_t_beautify_bubble { f_Index = 7, f_Name_old = "Star bubble", f_Icon = "bubble_7", f_Description_old = "Shines" };
            UI_BubbleInfoWnd.Create(bubble, 3);
            Frames(2);
            var wnd = UIManager.GetUIWnd(UIFlag.ui_bubble_info);
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_bubble_info));
            Assert.Equal("Star bubble", Text(wnd, "m_LabelName"));
            Assert.Equal("Shines", Text(wnd, "m_LabelContent"));
            Assert.Equal("3", Text(wnd, "m_LabelCount"));

            // A bubble the player has none of says so in place of a count.
            UI_BubbleInfoWnd.Create(bubble, 0);
            Frames(2);
            Assert.Equal("", Text(wnd, "m_LabelCount"));
            Assert.Equal("未获得", Text(wnd, "m_LabelCountName"));

            // The close button plays the tween back; the window hides when it ends.
            Assert.True(UICamera.Click(wnd.transform.Find("m_BtnClose").gameObject));
            Assert.True(UIManager.IsUIShowing(UIFlag.ui_bubble_info));
            Frames(15);
            Assert.False(UIManager.IsUIShowing(UIFlag.ui_bubble_info));
            Assert.Empty(m_Errors);
        }

        [Fact]
        public void APopupListViewFillsItsCellsDownTheListAndReportsTheCentredOne()
        {
            var popup = Placeholder("PopupListView");
            var view = popup.AddComponent<UI_PopupListView>();
            var content = popup.transform.Find("m_WrapContent");
            var cells = new List<UILabel>();
            for (int i = 0; i < 5; i++)
            {
                var cell = new GameObject("cell" + i, typeof(UILabel));
                cell.transform.SetParent(content, false);
                cells.Add(cell.GetComponent<UILabel>());
            }
            int centred = 0;
            view.onCenterCallback = () => centred++;

            view.InitContent(new List<string> { "2019", "2020", "2021" });
            view.Show();

            // The wrap content counts down from 0: the cells show the items in order, named by
            // their place in the list, and the cells past its end are hidden.
            Assert.Equal(new[] { "2019", "2020", "2021" }, new[] { cells[0].text, cells[1].text, cells[2].text });
            Assert.Equal("2", cells[2].gameObject.name);
            Assert.False(cells[3].gameObject.activeSelf);
            Assert.False(cells[4].gameObject.activeSelf);

            popup.transform.Find("m_Center").GetComponent<UICenterOnChild>().onCenter(cells[1].gameObject);
            Assert.Equal(1, view.CenterIndex);
            Assert.Equal("2020", popup.transform.Find("m_Txt").GetComponent<UILabel>().text);
            Assert.Equal(1, centred);
            UnityEngine.Object.DestroyImmediate(popup);
        }
    }
}
