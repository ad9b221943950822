// Part of the UI animation library stand-in: turns the object by DeltaVec3 degrees (local).
using UIAnimation.Actions;
using UnityEngine;

namespace UIAnimation.Tween
{
    public class TweenTransformRotationBy : TweenActionBase
    {
        Vector3 m_From;

        public Vector3 DeltaVec3;

        public override void Prepare()
        {
            base.Prepare();
            m_From = transform.localEulerAngles;
        }

        protected override void Lerp(float normalizedTime)
        {
            transform.localEulerAngles = m_From + DeltaVec3 * normalizedTime;
        }
    }
}
