using System.Collections.Generic;
using Cinemachine;
using Cinemachine.Timeline;
using UnityEngine;
using UnityEngine.Timeline;

public partial class DanceTimelineLoader{
    /// <summary>
    /// Every clip's camera has loaded: each is placed in the scene once, the offset is turned to
    /// the stage's angle, the cameras follow the target, and the sequence is ready to Begin. The
    /// first clip's camera is the one EnableCameraMove(false) holds.
    /// </summary>
    void LoadCinemachineComplete(){
        List<string> names = new List<string>(cameraDic.Keys);
        foreach (string name in names){
            GameObject prefab = cameraDic[name];
            if (prefab != null){
                GameObject go = Object.Instantiate(prefab);
                go.name = name;
                cameraDic[name] = go;
            }
        }
        foreach (CinemachineTrack _track in cinemachineTrackList){
            foreach (TimelineClip loader in _track.GetClips()){
                if (firstCamra == null && cameraDic[loader.displayName] != null){
                    firstCamra = cameraDic[loader.displayName].GetComponent<CinemachineVirtualCamera>();
                }
            }
        }
        ResetOffset();
        Transform _target = target;
        target = null;
        ChangeTarget(_target);
        isLoadOver = true;
    }
}
