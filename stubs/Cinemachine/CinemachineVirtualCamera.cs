// Stand-in for Cinemachine's CinemachineVirtualCamera, written from the game's calls: a camera
// pose that follows its Follow target at the offset it had when the target was set, and turns to
// face its LookAt target. The CinemachineBrain puts the real camera there.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        internal static readonly List<CinemachineVirtualCamera> s_Enabled = new List<CinemachineVirtualCamera>();

        Transform m_Follow;
        Vector3 m_FollowOffset;

        public Transform LookAt;

        public Transform Follow
        {
            get { return m_Follow; }
            set
            {
                m_Follow = value;
                if (value != null) m_FollowOffset = transform.position - value.position;
            }
        }

        void OnEnable() { s_Enabled.Add(this); }

        void OnDisable() { s_Enabled.Remove(this); }

        internal void UpdatePose()
        {
            if (m_Follow != null) transform.position = m_Follow.position + m_FollowOffset;
            if (LookAt != null && LookAt.position != transform.position)
                transform.rotation = Quaternion.LookRotation(LookAt.position - transform.position);
        }
    }
}
