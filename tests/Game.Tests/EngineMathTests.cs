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

        [Fact]
        public void FloatingLabelSitsOverItsTargetScaledByDistanceAndHidesBehindTheCamera()
        {
            var uiCamera = new GameObject("UI Camera", typeof(Camera));
            uiCamera.transform.position = new Vector3(10f, 5f, -10f);
            uiCamera.AddComponent<UICamera>();
            var uiRoot = new GameObject("UI Root");
            uiRoot.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            var label = new GameObject("name");
            label.transform.SetParent(uiRoot.transform, false);
            var sceneCamera = new GameObject("Main Camera", typeof(Camera));
            var holder = new GameObject("holder");
            holder.transform.position = new Vector3(0f, 0f, 20f);
            holder.transform.Rotate(0f, 180f, 0f);
            var target = new GameObject("baby");
            target.transform.SetParent(holder.transform, false);
            target.transform.localPosition = new Vector3(0f, 0f, -3.25f);
            try
            {
                var follow = label.AddComponent<UIFollow3DPosition>();
                follow.targetTrans = target.transform;
                follow.targetCa = sceneCamera.GetComponent<Camera>();
                follow.isAutoScale = true;
                EngineLoop.Frame(0.02f);

                // The target is 23.25 ahead, in the middle of the view: the label goes to the UI
                // camera's centre, and halfway between 6.5 and 40 it is halfway between its sizes.
                Assert.Equal(new Vector3(1000f, 500f, 0f), label.transform.localPosition);
                Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), label.transform.localScale);

                holder.transform.position = new Vector3(0f, 0f, -20f);
                EngineLoop.Frame(0.02f);
                Assert.Equal(new Vector3(3000f, 0f, 0f), label.transform.localPosition);
            }
            finally
            {
                Object.DestroyImmediate(uiCamera);
                Object.DestroyImmediate(uiRoot);
                Object.DestroyImmediate(sceneCamera);
                Object.DestroyImmediate(holder);
            }
        }

        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
