/*
 * Child path under the follow target that ChangeTarget uses for LookAt.
 */
using UnityEngine;

public class VirtualCameraData : MonoBehaviour{
    public string lookatTarget;
}
