// Part of the UI animation library stand-in: moves the object to ToPosition (local).
using UIAnimation.Actions;
using UnityEngine;

namespace UIAnimation.Tween
{
    public class TweenTransformMoveTo : TweenActionBase
    {
        Vector3 m_From;

        public Vector3 ToPosition;

        public override void Prepare()
        {
            base.Prepare();
            m_From = transform.localPosition;
        }

        protected override void Lerp(float normalizedTime)
        {
            transform.localPosition = Vector3.Lerp(m_From, ToPosition, normalizedTime);
        }
    }
}
