// Stand-in for Cinemachine's CinemachineBrain, written from the game's calls: on the camera, it
// takes the pose of the live virtual camera each frame: the solo camera when one is set, else the
// one enabled last.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour
    {
        public static CinemachineVirtualCamera SoloCamera { get; set; }

        void LateUpdate()
        {
            var enabled = CinemachineVirtualCamera.s_Enabled;
            CinemachineVirtualCamera live = SoloCamera != null ? SoloCamera : enabled.Count > 0 ? enabled[enabled.Count - 1] : null;
            if (live == null) return;
            live.UpdatePose();
            transform.position = live.transform.position;
            transform.rotation = live.transform.rotation;
        }
    }
}
