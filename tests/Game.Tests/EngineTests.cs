using System;
using System.IO;
using Modules.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's scripts as the engine's player loop runs them: frames and coroutines.</summary>
    public class EngineTests
    {
        [Fact]
        public void ShareCameraCaptureWaitsAFrameThenWritesThePictureAndCallsBack()
        {
            var folder = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
            var go = new GameObject("ShareCamera", typeof(Camera));
            var share = go.AddComponent<UI_Baby_ShareCamera>();
            try
            {
                EngineLoop.Frame(0.02f);
                int calls = 0;
                share.StartCoroutine(share.CaptureCamera(new Rect(0, 0, 320, 200), () => calls++));
                Assert.Equal(0, calls);

                EngineLoop.Frame(0.02f);
                Assert.Equal(1, calls);
                var png = File.ReadAllBytes(Path.Combine(folder, "BabyShare.png"));
                var picture = new Texture2D(2, 2);
                Assert.True(picture.LoadImage(png));
                Assert.Equal(320, picture.width);
                Assert.Equal(200, picture.height);
                Assert.Null(go.GetComponent<Camera>().targetTexture);
                Assert.Null(RenderTexture.active);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LocalizedLabelShowsItsKeysTextFromTheLanguageFileEveryFrame()
        {
            var data = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(data, "Resources", "MGSDKlan"));
            File.WriteAllText(Path.Combine(data, "Resources", "MGSDKlan", "en.txt"), "BEGetCode#Get code\nBETextError1#Wrong code\n");
            var dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
            var go = new GameObject("Label", typeof(Text));
            try
            {
                var localized = go.AddComponent<LocalizationText>();
                localized.key = "BEGetCode";
                var label = go.GetComponent<Text>();
                EngineLoop.Frame(0.02f);
                Assert.Equal("Get code", label.text);

                label.text = "changed";
                localized.key = "BETextError1";
                EngineLoop.Frame(0.02f);
                Assert.Equal("Wrong code", label.text);

                localized.key = "NoSuchKey";
                EngineLoop.Frame(0.02f);
                Assert.Equal("", label.text);

                // the language button's switch reads the new language's file; a line without '#' is skipped
                File.WriteAllText(Path.Combine(data, "Resources", "MGSDKlan", "de.txt"), "BEGetCode#Code holen\nDeutsch\nBETextError1#Falscher Code\n");
                LocalizationManager.language = "de";
                LocalizationManager.dic.Clear();
                LocalizationManager.GetInstance.newlanguage();
                localized.key = "BETextError1";
                EngineLoop.Frame(0.02f);
                Assert.Equal("Falscher Code", label.text);

                // read again over the filled dictionary, the language's values replace the old ones
                LocalizationManager.language = "en";
                LocalizationManager.GetInstance.newlanguage();
                EngineLoop.Frame(0.02f);
                Assert.Equal("Wrong code", label.text);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(go);
                Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
                Directory.Delete(data, true);
            }
        }
    }
}
