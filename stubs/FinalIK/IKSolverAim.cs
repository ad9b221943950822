// Part of the Final IK stand-in: the aim solver. Each bone of the chain, from the root to the
// aimed bone, takes its share of the turn that points the aimed bone's axis at the target,
// scaled by IKPositionWeight.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class IKSolverAim
    {
        Transform[] m_Bones = new Transform[0];

        public Transform transform;
        public Transform target;
        public Vector3 axis = Vector3.forward;
        public float IKPositionWeight = 1f;

        public void SetChain(Transform[] hierarchy, Transform root)
        {
            m_Bones = hierarchy ?? new Transform[0];
        }

        internal void Update()
        {
            if (transform == null || target == null || IKPositionWeight <= 0f) return;
            for (int i = 0; i < m_Bones.Length; i++)
            {
                if (m_Bones[i] == null) continue;
                Vector3 aim = transform.rotation * axis;
                Vector3 toTarget = target.position - transform.position;
                Quaternion turn = Quaternion.FromToRotation(aim, toTarget);
                float share = IKPositionWeight / (m_Bones.Length - i);
                m_Bones[i].rotation = Quaternion.Slerp(Quaternion.identity, turn, share) * m_Bones[i].rotation;
            }
        }
    }
}
