/*
 * Loads a dance camera timeline by name and assigns it to a PlayableDirector on the main camera.
 * It then loads one virtual camera prefab per clip on the timeline's Cinemachine tracks into
 * cameraDic, keyed by clip display name. Initial must run first, and ChangeTarget and ResetOffset
 * index cameraDic by every clip name, so all camera loads must be finished before they run.
 * ChangeTarget points the cameras at a target and shifts them by offsetData, ResetOffset rotates
 * that offset, Begin plays the director, and Clear releases the loaded assets and resets shared
 * state.
 */
using UnityEngine.Playables;
using System.Collections.Generic;
using Cinemachine.Timeline;
using UnityEngine.Timeline;
using Common;
using UnityEngine;
using Cinemachine;
using System;
using UnityGMClient.Network.Data;
using UnityGMClient.Network.Message;
using UnityGMClient.Network.Protocal;
using UnityGMClient.Network.Utility;
using UYooAsset;

public partial class DanceTimelineLoader{
    PlayableAssetItem playableAssetItem;
    //播放序列资源
    PlayableDirector playableDirector;
    //播放器
    Dictionary<string, GameObject> cameraDic = new Dictionary<string, GameObject>();
    //剧本序列记录目标镜头
    List<CinemachineTrack> cinemachineTrackList = new List<CinemachineTrack>();
    //镜头列表
    int totalCameraCount;
    /// <summary>
    /// Counts camera loads that have finished; when it equals totalCameraCount, the completion step
    /// runs.
    /// </summary>
    int loadCameraCount;

    Transform target;
    OffsetData offsetData;
    /// <summary>
    /// Per clip display name, the offsetV3 value last added by ChangeTarget; Clear empties it so
    /// the next load starts again from zero.
    /// </summary>
    Dictionary<string, Vector3> appliedOffsetDic = new Dictionary<string, Vector3>();
    string musicName;

    /// <summary>
    /// Camera offset to add to each virtual camera, a yaw angle in degrees about world up, and the
    /// point that this rotation turns around.
    /// </summary>
    public class OffsetData{
        public Vector3 offsetV3;
        public float angle;
        public Vector3 targetPos;
    }
    CinemachineBrain cinemachineBrain;

    public static bool isLoadOver;

    public void Initial(string _name, Transform _target, OffsetData offset){
        isLoadOver = false;
        target = _target;
        offsetData = offset;
        musicName = _name;
        cinemachineBrain = Camera.main.GetComponent<CinemachineBrain>();
        playableAssetItem = new PlayableAssetItem(PlayableAssetHelp.SubFolder_camera, _name);
        playableAssetItem.Load(LoadPlayableAssetHandle);
        // musicName also serves as the parent folder for each camera prefab load in
        // LoadPlayableAssetHandle.
        musicName = playableAssetItem.Name;
    }

    void LoadPlayableAssetHandle(){
        //获取Timeline的播放器
        playableDirector = Camera.main.GetComponent<PlayableDirector>();
        if (playableDirector == null){
            playableDirector = Camera.main.gameObject.AddComponent<PlayableDirector>();
        }

        //赋值playable
        playableDirector.playableAsset = playableAssetItem.playableAsset;
        var _list = playableDirector.playableAsset.outputs;

        totalCameraCount = 0;
        loadCameraCount = 0;

        cinemachineTrackList.Clear();
        foreach (var i in _list){
            CinemachineTrack _track = i.sourceObject as CinemachineTrack;
            if (_track != null){
                cinemachineTrackList.Add(_track);
            }
        }

        cinemachineAssetItemList.Clear();
        foreach (CinemachineTrack _track in cinemachineTrackList){
            var _trackAssetList = _track.GetClips();
            foreach (TimelineClip loader in _trackAssetList){
                totalCameraCount++;
            }
        }

        foreach (CinemachineTrack _track in cinemachineTrackList){
            var _trackAssetList = _track.GetClips();
            foreach (TimelineClip loader in _trackAssetList){
                CinemachineAssetItem _cai = new CinemachineAssetItem(CinemachineAssetHelp.SubFolder_camera, loader.displayName);
                cinemachineAssetItemList.Add(_cai);
                // Each clip gets its own asset item even when display names repeat; cameraDic
                // keeps the first prefab for a name, but every callback still counts toward the
                // total.
                _cai.SetParentFolder(musicName).Load(
                    delegate(){
                        loadCameraCount++;
                        if (!cameraDic.ContainsKey(_cai.Name)){
                            cameraDic.Add(_cai.Name, _cai.prefab);
                        }

                        // With no Cinemachine clips the total stays 0 and no load callback runs,
                        // so this check is never reached.
                        if (loadCameraCount == totalCameraCount){
                            LoadCinemachineComplete();
                        }
                    });
            }
        }

    }

    void ResetOffset(){
        // A null offset or an angle of 0 leaves offsetV3 unchanged.
        if (offsetData == null || offsetData.angle == 0)
            return;

        foreach (CinemachineTrack _track in cinemachineTrackList){
            var _trackAssetList = _track.GetClips();
            foreach (TimelineClip loader in _trackAssetList){
                var asset = loader.asset;
                
                var virtualCamera = cameraDic[loader.displayName].GetComponent<CinemachineVirtualCamera>();
                if (loader.displayName.ToLowerInvariant() == "cmvcam1"){
                    // Example: offsetV3 (0,0,0), cmvcam1 at (2,0,0), targetPos (0,0,0), angle 90:
                    // dir (2,0,0) rotates to (0,0,-2), so offsetV3 becomes (-2,0,-2) and the
                    // camera plus offset lands at (0,0,-2).
                    var dir = offsetData.offsetV3 + virtualCamera.transform.position - offsetData.targetPos;
                    var dir1 = Quaternion.AngleAxis(offsetData.angle, Vector3.up) * dir;
                    offsetData.offsetV3 = dir1 + offsetData.targetPos - virtualCamera.transform.position;
                    // Aims the main camera 0.8 units above targetPos; the return means only the
                    // first clip named cmvcam1, compared case-insensitively, is used.
                    Camera.main.transform.LookAt(offsetData.targetPos + new Vector3(0, 0.8f, 0));
                    return;
                }
            }
        }

    }
    public void ChangeTarget(Transform _target){
        // Passing the current target returns early, leaving Follow, positions and LookAt as they
        // were.
        if(target == _target)
            return;
        Dictionary<string,string> offsetDic = new Dictionary<string, string>();
        target = _target;
        foreach (CinemachineTrack _track in cinemachineTrackList){
            var _trackAssetList = _track.GetClips();
            foreach (TimelineClip loader in _trackAssetList){
                //获取模板镜头
                var virtualCamera = cameraDic[loader.displayName].GetComponent<CinemachineVirtualCamera>();
                virtualCamera.Follow = target;
                // offsetDic makes sure that a camera shared by several clips with the same name is
                // moved only once per call.
                if (offsetData != null && !offsetDic.ContainsKey(loader.displayName)){
                    offsetDic.Add(loader.displayName, null);
                    // Only the part of the offset not yet applied to a camera is added, so repeated
                    // target changes leave it in place.
                    Vector3 applied;
                    appliedOffsetDic.TryGetValue(loader.displayName, out applied);
                    virtualCamera.transform.position += offsetData.offsetV3 - applied;
                    appliedOffsetDic[loader.displayName] = offsetData.offsetV3;
                }

                VirtualCameraData lookscript = cameraDic[loader.displayName].GetComponent<VirtualCameraData>();

                if (lookscript != null){
                    // lookatTarget is a child path under the new target; if it is not found, the
                    // camera keeps its previous LookAt.
                    Transform tempTarget = target.Find(lookscript.lookatTarget);
                    if (tempTarget != null){
                        virtualCamera.LookAt = tempTarget;
                    }
                }
            }
        }
        offsetDic.Clear();
    }

    public void Begin()    {
        playableDirector.Play();
    }

    public void EnableCameraMove(bool _data){
        // True clears the Cinemachine solo override so the brain picks cameras normally; false
        // solos the camera held in firstCamra.
        if (_data){
            CinemachineBrain.SoloCamera = null;
        }
        else{
            CinemachineBrain.SoloCamera = firstCamra;
        }
    }

    CinemachineVirtualCamera firstCamra;

    public void Clear(){
        playableAssetItem.Destroy();
        playableAssetItem = null;
        playableDirector = null;
        cameraDic.Clear();
        appliedOffsetDic.Clear();
        cinemachineTrackList.Clear();
        cinemachineBrain = null;
        CinemachineBrain.SoloCamera = null;
        foreach (CinemachineAssetItem assetItem in cinemachineAssetItemList){
            assetItem.Destroy();
        }
        cinemachineAssetItemList.Clear();

        // Unloads all assets of the Scene package, not only the ones loaded here.
        CSingleton<YooAssetMgr>.Singleton.UnloadAllAssets(PackageType.Scene);
    }

    List<CinemachineAssetItem> cinemachineAssetItemList = new List<CinemachineAssetItem>();
}
