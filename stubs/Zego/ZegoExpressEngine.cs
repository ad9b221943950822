// Plain stand-in for the Zego voice SDK, which is not rebuilt: written from the game's calls so
// that its code runs. No voice service is reached: a room login fails, and no stream plays.
using System;
using System.Collections.Generic;

namespace ZEGO
{
    public class ZegoExpressEngine
    {
        static ZegoExpressEngine s_Engine;

        public Action<string, ZegoRoomStateChangedReason, int, string> onRoomStateChanged;
        public Action<string, ZegoUpdateType, List<ZegoUser>, uint> onRoomUserUpdate;
        public Action<string, ZegoPublisherState, int, string> onPublisherStateUpdate;
        public Action<string, ZegoPublishStreamQuality> onPublisherQualityUpdate;
        public Action<string, ZegoPlayerState, int, string> onPlayerStateUpdate;
        public Action<string, ZegoPlayStreamQuality> onPlayerQualityUpdate;
        public Action<float> onCapturedSoundLevelUpdate;
        public Action<Dictionary<string, float>> onRemoteSoundLevelUpdate;

        public static ZegoExpressEngine CreateEngine(ZegoEngineProfile profile)
        {
            return s_Engine ?? (s_Engine = new ZegoExpressEngine());
        }

        public static void DestroyEngine()
        {
            s_Engine = null;
        }

        /// <summary>The login is tried and fails: there is no voice service to reach.</summary>
        public void LoginRoom(string roomID, ZegoUser user, ZegoRoomConfig config)
        {
            onRoomStateChanged?.Invoke(roomID, ZegoRoomStateChangedReason.Logining, 0, string.Empty);
            onRoomStateChanged?.Invoke(roomID, ZegoRoomStateChangedReason.LoginFailed, 1002001, string.Empty);
        }

        public void LogoutRoom(string roomID)
        {
            onRoomStateChanged?.Invoke(roomID, ZegoRoomStateChangedReason.Logout, 0, string.Empty);
        }

        public void EnableCamera(bool enable) { }

        public void StartPlayingStream(string streamID) { }

        public void StopPlayingStream(string streamID) { }

        public void StartPublishingStream(string streamID) { }

        public void StopPublishingStream() { }

        public void SetCaptureVolume(int volume) { }

        public void SetPlayVolume(string streamID, int volume) { }

        public void SetAllPlayStreamVolume(int volume) { }

        public void StartSoundLevelMonitor(uint millisecond) { }

        public void StopSoundLevelMonitor() { }

        public void SetVoiceChangerPreset(ZegoVoiceChangerPreset preset) { }
    }
}
