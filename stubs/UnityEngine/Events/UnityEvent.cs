// Stand-in for the Unity engine's UnityEvent: a list of callbacks that Invoke calls in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        /// <summary>The listeners added at run time, which a copy does not take.</summary>
        [NonSerialized] readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }

        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }

        public void Invoke()
        {
            foreach (var call in m_Calls.ToArray()) call();
        }
    }
}
