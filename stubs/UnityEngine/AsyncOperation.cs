// Stand-in for the Unity engine's AsyncOperation: work that ends on a later frame; a coroutine
// that yields it goes on once it is done.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;

        public AsyncOperation() { isDone = true; }

        internal AsyncOperation(bool done) { isDone = done; }

        public bool isDone { get; private set; }

        public float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>Called when the operation is done; at once when it already is.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else m_Completed += value;
            }
            remove { m_Completed -= value; }
        }

        internal void Complete()
        {
            if (isDone) return;
            isDone = true;
            m_Completed?.Invoke(this);
        }
    }
}
