using System.Reflection;
using Modules.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's own scripts that move things by the engine's vector and rotation math,
    /// run frame by frame as the player runs them.</summary>
    public class EngineMathTests
    {
        [Fact]
        public void SkyTurnsHalfADegreeASecondClockwiseAboutY()
        {
            var sky = new GameObject("sky");
            sky.AddComponent<SkyModelCtrl>();
            EngineLoop.Frame(1f);
            EngineLoop.Frame(1f);

            var euler = sky.transform.localEulerAngles;
            Assert.Equal(359f, euler.y, 3);
            Assert.Equal(0f, euler.x, 3);
            Assert.Equal(0f, euler.z, 3);
            Object.DestroyImmediate(sky);
        }

        [Fact]
        public void SonarMarkerCirclesAtItsRadiusAndRestartsOnShow()
        {
            var sonar = new GameObject("sonar");
            var zoom = new GameObject("zoom");
            zoom.transform.SetParent(sonar.transform, false);
            var ctrl = sonar.AddComponent<AutoComeAcrossCtrl>();
            SetField(ctrl, "speed", 2f);
            SetField(ctrl, "radius", 100f);
            SetField(ctrl, "zoomTrans", zoom.transform);

            ctrl.Show();
            EngineLoop.Frame(1f);
            var p = zoom.transform.localPosition;
            Assert.Equal(100f * Mathf.Cos(2f), p.x, 3);
            Assert.Equal(100f * Mathf.Sin(2f), p.y, 3);
            Assert.Equal(100f, p.magnitude, 3);

            ctrl.Show();
            EngineLoop.Frame(0f);
            Assert.Equal(new Vector3(100f, 0f, 0f), zoom.transform.localPosition);
            Object.DestroyImmediate(sonar);
        }

        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
