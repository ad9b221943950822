// Stand-in for the Unity engine's CustomYieldInstruction: a coroutine that yields it waits while
// keepWaiting is true (it runs as a nested enumerator, checked once a frame).
using System.Collections;

namespace UnityEngine
{
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }
}
