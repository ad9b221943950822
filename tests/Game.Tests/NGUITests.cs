using ClientData;
using Modules.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's own widgets that are built on NGUI, driven as the player drives them: a
    /// click sent through UICamera to an object by name, and the frames that run the tweens.</summary>
    public class NGUITests
    {
        /// <summary>A placeholder object in the scene, as a window's prefab stands here.</summary>
        static GameObject Placeholder(string name)
        {
            var go = Object.Instantiate((GameObject)EngineLoop.Placeholder(name, typeof(GameObject)));
            go.name = name;
            return go;
        }

        [Fact]
        public void ClickOnASortLabelReportsItsTextAndSortAndCloses()
        {
            var panel = Placeholder("SortPanel");
            var ctrl = panel.AddComponent<SortPanelCtrl>();
            string chosen = null;
            var type = MusicSortType.Min;
            ctrl.selectedWayCallback = (name, sort) => { chosen = name; type = sort; };
            EngineLoop.Frame(0.02f);

            Assert.True(UICamera.Click("SortPanel/SortBPMDownLabel"));
            Assert.Equal("BPM降序", chosen);
            Assert.Equal(MusicSortType.BMPDown, type);
            Assert.False(panel.activeSelf);
            Assert.False(UICamera.Click("SortPanel/SortBPMUpLabel"));
            Object.DestroyImmediate(panel);
        }

        [Fact]
        public void PopupListReportsTheClickedCellAndClosesWhenItsTweenEnds()
        {
            var popup = Placeholder("Popup");
            var list = popup.AddComponent<UI_PopupList_Renew>();
            var cellRoot = popup.transform.Find("cellRoot");
            for (int i = 0; i < 3; i++) new GameObject("xx" + i).transform.SetParent(cellRoot, false);
            int reported = -1;
            list.onPopupListChange = i => reported = i;
            EngineLoop.Frame(0.02f);
            Assert.False(popup.activeSelf);

            var marker = popup.transform.Find("selected");
            list.Show(0);
            Assert.Same(cellRoot.Find("xx0"), marker.parent);
            for (int i = 0; i < 30; i++) EngineLoop.Frame(0.05f);
            var bg = popup.transform.Find("tsBG").GetComponent<TweenScale>();
            Assert.False(bg.enabled);
            Assert.Equal(1f, bg.tweenFactor);

            Assert.True(UICamera.Click("Popup/cellRoot/xx2"));
            Assert.Equal(2, reported);
            Assert.Same(cellRoot.Find("xx2"), marker.parent);
            EngineLoop.Frame(0.5f);
            Assert.True(popup.activeSelf);
            EngineLoop.Frame(0.6f);
            Assert.Equal(0f, bg.tweenFactor);
            Assert.False(popup.activeSelf);
            Object.DestroyImmediate(popup);
        }

        [Fact]
        public void ColourButtonsAndSliderDragsChangeTheColourOnlyWhileInteractive()
        {
            var cell = Placeholder("ColorCell");
            var item = cell.AddComponent<UI_Cell_DisColorItem>();
            var got = Color.clear;
            item.changleColorBack = c => got = c;
            item.Show();
            item.SetValue(0.5f, 0.25f, 0.75f, 1f);

            Assert.True(UICamera.Click("ColorCell/m_AddBtnH"));
            Assert.Equal(0.51f, got.r, 4);
            Assert.Equal("183", cell.transform.Find("m_lbalelH").GetComponent<UILabel>().text);
            Assert.True(UICamera.Drag("ColorCell/m_SliderS", new Vector2(-50f, 0f)));
            Assert.Equal(0f, item.PackColor().g);

            item.SetInteractive(false);
            Assert.True(UICamera.Click("ColorCell/m_ReduceBtnH"));
            UICamera.Drag("ColorCell/m_SliderV", new Vector2(-50f, 0f));
            Assert.Equal(new Color(0.51f, 0f, 0.75f, 1f), item.PackColor());
            Object.DestroyImmediate(cell);
        }
    }
}
