/*
 * Wraps ZegoSDKManager calls for a voice chat room behind a lazily created single instance. Init
 * must run first; it sets up the plugin layer and then the SDK with the configured app ID and
 * sign. The current player's role ID, as a string, is the user ID for login and for microphone
 * publishing. Other players' audio is opened and closed by their role ID strings, and LogoutRoom
 * leaves by room ID. Each public method logs its call before forwarding it.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Data;
using UnityGMClient.Network.Message;
using UnityGMClient.Network.Protocal;
using UnityGMClient.Network.Utility;

public class ZegoManager{
    /// <summary>
    /// Each constant's value equals its own name.
    /// </summary>
    public static string Event_Chatroom_onEnterRoomCallback = "Event_Chatroom_onEnterRoomCallback";
    public static string Event_Chatroom_onRoomStreamUpdate = "Event_Chatroom_onRoomStreamUpdate";
    public static string Event_Chatroom_onRoomUserUpdate = "Event_Chatroom_onRoomUserUpdate";
    public static string Event_Chatroom_onPlayerQualityUpdate = "Event_Chatroom_onPlayerQualityUpdate";
    public static string Event_Chatroom_onPublisherQualityUpdate = "Event_Chatroom_onPublisherQualityUpdate";
    public static string Event_Chatroom_onCapturedSoundLevelUpdate = "Event_Chatroom_onCapturedSoundLevelUpdate";
    public static string Event_Chatroom_onRemoteSoundLevelUpdate = "Event_Chatroom_onRemoteSoundLevelUpdate";

    string roomID;
    string userID;
    string otherUserID;

    private static ZegoManager m_instance;

    public static ZegoManager instance {
        get {
            // Created on first access and reused afterward.
            if (m_instance == null) {
                m_instance = new ZegoManager();
            }
            return m_instance;
        }
    }

    public void Init(){
        PluginSDKManager.Singleton.PluginInit();
        ZegoSDKManager.Singleton.Init(GameConfig.ZEGO_APPID, GameConfig.ZEGO_SIGN);
    }

    /// <summary>
    /// The roomID parameter hides the field of the same name, which this method leaves unchanged.
    /// </summary>
    public void EnterVoiceRoom(string roomID){
        uint roleID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
        Debug.Log(string.Format("#sdk ChatroomVoiceMgr.EnterZegoRoom, roomID:{0}, roleID:{1}", roomID, roleID));
        ZegoSDKManager.Singleton.LoginRoom(roomID, roleID.ToString());
    }

    public void PullStream(string roleID){
        uint roleID1 = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
        // Compares as strings, so the player's own stream is skipped only on an exact match: for
        // role 7, "7" is skipped but "07" is opened.
        if(roleID != roleID1.ToString()){
            Debug.Log("#sdk ChatroomVoiceMgr.PullStream,roleid:" + roleID);
            ZegoSDKManager.Singleton.OpenVoice(roleID);
        }
        
    }

    public void StopPullStream(string roleID){
        Debug.Log("#sdk ChatroomVoiceMgr.StopPullStream,roleid:" + roleID);
        ZegoSDKManager.Singleton.CloseVoice(roleID.ToString());
    }

    public void PushStream(){
        uint roleID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
        Debug.Log("#sdk ChatroomVoiceMgr.PushStream,roleID:" + roleID.ToString());
        ZegoSDKManager.Singleton.OpenMicrophone(roleID.ToString());
    }

    public void StopPushStream() {
        uint roleID = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID;
        Debug.Log("#sdk ChatroomVoiceMgr.StopPushStream,roleid:" + roleID.ToString());
        // CloseMicrophone takes no ID; the role ID here is only logged.
        ZegoSDKManager.Singleton.CloseMicrophone();
    }

    public void LogoutRoom(string roomID) {
        // The message labels the room ID as roleid.
        Debug.Log("#sdk ChatroomVoiceMgr.LogoutRoom,roleid:" + roomID);
        ZegoSDKManager.Singleton.LogoutRoom(roomID);
    }

    void setsDebugLog(string isdebug) {
    }

    void SoundChange(string sound) {
        
    }

    /// <summary>
    /// From here on, the helpers that have bodies pass their arguments to the SDK unchanged, with
    /// no range checks on volume or interval.
    /// </summary>
    void SoundChangeType(int sound) {
        ZegoSDKManager.Singleton.ZegoSoundChangeType(sound);
    }

    void StartSoundLevelMonitor(uint millisecond) {
        ZegoSDKManager.Singleton.StartSoundLevelMonitor(millisecond);
    }

    void StopSoundLevelMonitor() {
        ZegoSDKManager.Singleton.StopSoundLevelMonitor();
    }

    void onDestory() {
        ZegoSDKManager.Singleton.ondestory();
    }

    void SetCaptureVolume(int volume)
    {
        ZegoSDKManager.Singleton.SetMicrophone(volume);
    }

    /// <summary>
    /// Sets the volume of one remote user's stream, chosen by otheruserid.
    /// </summary>
    void SetPlayVolume(string otheruserid, int volume)
    {
        ZegoSDKManager.Singleton.SetPlayVolume(otheruserid, volume);
    }

    /// <summary>
    /// Applies one volume to all streams being played.
    /// </summary>
    void SetAllPlayStreamVolume(int volume)
    {
        ZegoSDKManager.Singleton.SetAllPlayVolume(volume);
    }

    void StartAudio(string filepath, string filename) {
        
    }

    void PauseRecording() {
        
    }

    void ResumeRecording() {
        
    }

    void StopRecording() {
        
    }

    void PlayingAudio(string filepath) {
        
    }

    void PausePlaying() {
        
    }

    void ResumePlaying() {
        
    }

    void StopPlayingAudio() {
        
    }
    
    void AudioDestroy() {
        
    }
}
