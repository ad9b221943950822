/*
 * Wraps a Zego Express voice engine behind a lazily created singleton. Init must run first. It
 * creates the engine from the app ID and sign, turns off the camera and registers the callbacks;
 * every other method dereferences the engine and throws a NullReferenceException before Init.
 * After LoginRoom with user status notification on, OnRoomUserUpdate plays the stream of each
 * joining user and stops it for each leaving user, using the user ID as the stream ID.
 * OpenMicrophone publishes local audio under a given stream ID, and ondestory tears the engine
 * down.
 */
using UnityEngine;
using ZEGO;

/// <summary>
/// 虚拟语音管理器
/// </summary>
public class ZegoSDKManager
{
    /// <summary>
    /// Created on first access to Singleton. No lock guards the creation.
    /// </summary>
    private static ZegoSDKManager singleton;
    public static ZegoSDKManager Singleton
    {
        get
        {
            if (singleton == null)
            {
                singleton = new ZegoSDKManager();
            }
            return singleton;
        }
    }
    /// <summary>
    /// Null until Init. Shared by all the methods below.
    /// </summary>
    ZegoExpressEngine engine;
    /// <summary>
    /// Logs each room state. Only the failure and kick-out messages include errorCode.
    /// </summary>
    private void OnRoomStateChanged(string roomId, ZegoRoomStateChangedReason state, int errorCode, string extendedData)
    {
        switch (state)
        {
            case ZegoRoomStateChangedReason.Logining:
                Debug.Log("登录中");
                break;
            case ZegoRoomStateChangedReason.Logined:
                Debug.Log("登录成功");
                break;
            case ZegoRoomStateChangedReason.LoginFailed:
                Debug.Log("登录失败:" + errorCode);
                break;
            case ZegoRoomStateChangedReason.Reconnecting:
                Debug.Log("重连中");
                break;
            case ZegoRoomStateChangedReason.Reconnected:
                Debug.Log("重连成功");
                break;
            case ZegoRoomStateChangedReason.ReconnectFailed:
                Debug.Log("重连失败:" + errorCode);
                break;
            case ZegoRoomStateChangedReason.KickOut:
                Debug.Log("被踢出房间:" + errorCode);
                break;
            case ZegoRoomStateChangedReason.Logout:
                Debug.Log("退出房间");
                break;
            case ZegoRoomStateChangedReason.LogoutFailed:
                Debug.Log("退出房间失败:" + errorCode);
                break;
        }
    }
    /// <summary>
    /// Plays or stops each listed user's stream by user ID. Example: two users join and
    /// StartPlayingStream runs twice. The stream IDs must equal user IDs for this to find them.
    /// </summary>
    private void OnRoomUserUpdate(string roomId, ZegoUpdateType updateType, System.Collections.Generic.List<ZegoUser> userList, uint userCount)
    {
        if (userList.Count > 0)
        {
            for (int i = 0; i < userList.Count; i++)
            {
                switch (updateType)
                {
                    case ZegoUpdateType.Add:
                        OpenVoice(userList[i].userID);
                        break;
                    case ZegoUpdateType.Delete:
                        CloseVoice(userList[i].userID);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// This handler and the five below are empty. Init registers them, so their events arrive and
    /// are ignored.
    /// </summary>
    private void OnPublisherStateUpdate(string streamId, ZegoPublisherState state, int errorCode, string extendedData)
    {

    }
    private void OnPublisherQualityUpdate(string streamId, ZegoPublishStreamQuality quality)
    {

    }
    private void OnPlayerStateUpdate(string streamId, ZegoPlayerState state, int errorCode, string extendedData)
    {

    }
    private void OnPlayerQualityUpdate(string streamId, ZegoPlayStreamQuality quality)
    {

    }
    private void OnCapturedSoundLevelUpdate(float soundLevel)
    {

    }
    private void OnRemoteSoundLevelUpdate(System.Collections.Generic.Dictionary<string, float> soundLevels)
    {

    }
    /// <summary>
    /// 初始化SDK引擎
    /// </summary>
    public void Init(uint appID, string appSign)
    {
        Debug.Log("---zegoinit----");
        ZegoEngineProfile profile = new ZegoEngineProfile();
        profile.appID = appID;
        profile.appSign = appSign;
        // The scenario is set before CreateEngine reads the profile.
        profile.scenario = ZegoScenario.HighQualityVideoCall;
        engine = ZegoExpressEngine.CreateEngine(profile);
        // With the camera off, only audio is captured.
        engine.EnableCamera(false);
        //监听房间连接状态更新
        engine.onRoomStateChanged = OnRoomStateChanged;
        // This callback delivers user lists only because LoginRoom sets isUserStatusNotify.
        engine.onRoomUserUpdate = OnRoomUserUpdate;
        engine.onPublisherStateUpdate = OnPublisherStateUpdate;
        engine.onPublisherQualityUpdate = OnPublisherQualityUpdate;
        engine.onPlayerStateUpdate = OnPlayerStateUpdate;
        engine.onPlayerQualityUpdate = OnPlayerQualityUpdate;
        engine.onCapturedSoundLevelUpdate = OnCapturedSoundLevelUpdate;
        engine.onRemoteSoundLevelUpdate = OnRemoteSoundLevelUpdate;

    }


    /// <summary>
    /// 登录游戏房间
    /// </summary>
    public void LoginRoom(string roomid, string userid)
    {
        Debug.Log("---LoginRoom----");
        ZegoUser user = new ZegoUser(userid);
        ZegoRoomConfig config = new ZegoRoomConfig();
        //开启监听
        config.isUserStatusNotify = true;
        // The room ID must be passed again to LogoutRoom to leave the room.
        engine.LoginRoom(roomid, user, config);
    }

    /// <summary>
    /// 退出房间
    /// </summary>
    public void LogoutRoom(string roomid)
    {
        engine.LogoutRoom(roomid);
    }

    /// <summary>
    /// 开启声音监听
    /// </summary>
    /// <param name="streamid">userid</param>
    public void OpenVoice(string streamid)
    {
        // Called by OnRoomUserUpdate with a user ID, which serves as the stream ID.
        engine.StartPlayingStream(streamid);
    }

    /// <summary>
    /// 关闭声音监听
    /// </summary>
    /// <param name="streamid">userid</param>
    public void CloseVoice(string streamid)
    {
        engine.StopPlayingStream(streamid);
    }

    /// <summary>
    /// 打开麦克风推送音频流
    /// </summary>
    /// <param name="streamid">userid</param>
    public void OpenMicrophone(string streamid)
    {
        // Other clients hear this stream only if streamid equals the user ID, since they play
        // streams by user ID.
        engine.StartPublishingStream(streamid);
    }

    /// <summary>
    /// 关闭麦克风
    /// </summary>
    public void CloseMicrophone()
    {
        engine.StopPublishingStream();
    }
    /// <summary>
    /// 设置麦克风音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetMicrophone(int volume)
    {
        engine.SetCaptureVolume(volume);
    }

    /// <summary>
    /// 设置指定用户的音频播放音量
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="volume"></param>
    public void SetPlayVolume(string userid, int volume)
    {
        engine.SetPlayVolume(userid, volume);
    }

    /// <summary>
    /// 设置所有用户的音频播放音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetAllPlayVolume(int volume)
    {
        // Applies to all played streams, unlike SetPlayVolume, which targets a single stream ID.
        engine.SetAllPlayStreamVolume(volume);
    }

    /// <summary>
    /// 开启声量监听
    /// </summary>
    public void StartSoundLevelMonitor(uint millisecond)
    {
        // Results arrive through the two sound level handlers registered in Init, which do nothing
        // with them.
        engine.StartSoundLevelMonitor(millisecond);
    }
    /// <summary>
    /// 关闭声量监听
    /// </summary>
    public void StopSoundLevelMonitor()
    {
        engine.StopSoundLevelMonitor();
    }

    /// <summary>
    /// Codes 1 to 13 select a voice preset. Any other value, including 0 and negatives, resets to
    /// None. Example: 2 gives MenToWomen and 14 gives None.
    /// </summary>
    public void ZegoSoundChangeType(int sound)
    {
        switch (sound)
        {
            case 1:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.MenToChild);
                break;
            case 2:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.MenToWomen);
                break;
            case 3:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.WomenToChild);
                break;
            case 4:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.WomenToMen);
                break;
            case 5:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.Foreigner);
                break;
            case 6:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.OptimusPrime);
                break;
            case 7:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.Android);
                break;
            case 8:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.Ethereal);
                break;
            case 9:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.MaleMagnetic);
                break;
            case 10:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.FemaleFresh);
                break;
            case 11:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.MajorC);
                break;
            case 12:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.MinorA);
                break;
            case 13:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.HarmonicMinor);
                break;
            default:
                engine.SetVoiceChangerPreset(ZegoVoiceChangerPreset.None);
                break;
        }
    }
    public void ondestory()
    {
        // The static call destroys the engine, but the engine field keeps its old reference, so
        // Init must run again before any other method.
        ZegoExpressEngine.DestroyEngine();
    }
}
