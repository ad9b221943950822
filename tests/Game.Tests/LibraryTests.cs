using System.Collections.Concurrent;
using System.Collections.Generic;
using Analysis;
using Drarito;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The outside libraries' stand-ins, through the game's code that calls them.</summary>
    public class LibraryTests
    {
        [Fact]
        public void AccountSdkAnswersEverySignInAsForASignedOutUser()
        {
            var sdk = DraritoSdkMsg.CreateInstance();
            bool signedIn = false;
            Sdk.GenericReturn answer = null;
            sdk.Login("player", "secret", back => signedIn = true, r => answer = r);
            Assert.False(signedIn);
            Assert.NotEqual(0, answer.Code);

            answer = null;
            sdk.GuestLogin(back => signedIn = true, r => answer = r);
            Assert.False(signedIn);
            Assert.NotEqual(0, answer.Code);
        }

        [Fact]
        public void AnalyticsEventsReachTheSdksOnlyOutsideTheTestAssetFolders()
        {
            // Firebase's start goes on on another thread, which logs too.
            var logs = new ConcurrentQueue<string>();
            Application.LogCallback keep = (condition, stackTrace, type) => logs.Enqueue(condition);
            Application.logMessageReceived += keep;
            try
            {
                AnalysisManager.AnalysisManagerInit("asset_qa");
                AnalysisManager.TrackCommonEvent(AnalysisEventType.LOGIN_SUCCESS);
                Assert.DoesNotContain("------!LOGIN_SUCCESS", logs);

                AnalysisManager.AnalysisManagerInit("asset_live");
                AnalysisManager.TrackCommonEvent(AnalysisEventType.LOGIN_SUCCESS);
                Assert.Contains("------!LOGIN_SUCCESS", logs);
                Assert.DoesNotContain(logs, l => l.StartsWith("---AnalysisManagerInit---!"));
            }
            finally
            {
                Application.logMessageReceived -= keep;
                AnalysisManager.AnalysisManagerInit("asset_qa");
            }
        }

        [Fact]
        public void VoiceRoomLoginIsTriedAndFailsWithNoVoiceService()
        {
            var logs = new List<string>();
            Application.LogCallback keep = (condition, stackTrace, type) => logs.Add(condition);
            Application.logMessageReceived += keep;
            try
            {
                ZegoSDKManager.Singleton.Init(1, "sign");
                ZegoSDKManager.Singleton.LoginRoom("0", "7");
            }
            finally
            {
                Application.logMessageReceived -= keep;
            }
            Assert.Contains("登录中", logs);
            Assert.Contains(logs, l => l.StartsWith("登录失败:"));
        }
    }
}
