// Part of the UI animation library stand-in: an action that moves a value from where it is when
// the runner starts to its end over DurationSeconds.
using UnityEngine;

namespace UIAnimation.Actions
{
    public abstract class TweenActionBase : MonoBehaviour
    {
        float m_Elapsed;
        bool m_Done;

        public float DurationSeconds = 1f;

        protected virtual void Awake() { }

        /// <summary>Puts the value back as it was authored.</summary>
        public virtual void ResetStatus() { }

        /// <summary>Takes the value to start from, as the runner starts.</summary>
        public virtual void Prepare()
        {
            m_Elapsed = 0f;
            m_Done = false;
        }

        protected abstract void Lerp(float normalizedTime);

        protected virtual void OnActionIsDone() { }

        /// <summary>Advances the action by deltaTime; true once it is done.</summary>
        internal bool Step(float deltaTime)
        {
            if (m_Done) return true;
            m_Elapsed += deltaTime;
            if (m_Elapsed < DurationSeconds)
            {
                Lerp(m_Elapsed / DurationSeconds);
                return false;
            }
            Lerp(1f);
            m_Done = true;
            OnActionIsDone();
            return true;
        }
    }
}
