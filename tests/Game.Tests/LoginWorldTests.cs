using System.Collections.Generic;
using Modules.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The screens on the way from the login to the world, and the widgets they share.</summary>
    public class LoginWorldTests
    {
        static GameObject Placeholder(string name)
        {
            var go = Object.Instantiate((GameObject)EngineLoop.Placeholder(name, typeof(GameObject)));
            go.name = name;
            return go;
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
            Object.DestroyImmediate(popup);
        }
    }
}
