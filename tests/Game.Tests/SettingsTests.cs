using ClientData;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Xunit;

namespace Game.Tests
{
    /// <summary>The settings screen's timing calibration.</summary>
    public class SettingsTests
    {
        [Fact]
        public void TheTimingOffsetStepsByTenAndStaysWithinASecondEitherWay()
        {
            CSingleton<ClientSetting>.Singleton.BubbleOffsetTime = 995;
            var go = Object.Instantiate((GameObject)EngineLoop.Placeholder("Adjust", typeof(GameObject)));
            go.AddComponent<UISettingCtrl_Adjust>();
            GameObject add = go.transform.Find("btnAdd").gameObject;
            GameObject sub = go.transform.Find("btnSub").gameObject;
            UILabel label = go.transform.Find("lblValue").GetComponent<UILabel>();
            UISlider slider = go.transform.Find("sliderBar").GetComponent<UISlider>();

            UICamera.Click(add);
            Assert.Equal(1000, CSingleton<ClientSetting>.Singleton.BubbleOffsetTime);
            UICamera.Click(add);
            Assert.Equal(1000, CSingleton<ClientSetting>.Singleton.BubbleOffsetTime);
            Assert.Equal("1000", label.text);
            Assert.Equal(1f, slider.value, 3);

            CSingleton<ClientSetting>.Singleton.BubbleOffsetTime = -1000;
            UICamera.Click(sub);
            Assert.Equal(-1000, CSingleton<ClientSetting>.Singleton.BubbleOffsetTime);
            UICamera.Click(add);
            Assert.Equal(-990, CSingleton<ClientSetting>.Singleton.BubbleOffsetTime);
            Assert.Equal(0.005f, slider.value, 3);

            CSingleton<ClientSetting>.Singleton.BubbleOffsetTime = 0;
            Object.DestroyImmediate(go);
        }
    }
}
