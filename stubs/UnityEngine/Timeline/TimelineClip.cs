// Stand-in for the Unity engine's TimelineClip: a named stretch of a track and the asset it plays.
using System;

namespace UnityEngine.Timeline
{
    [Serializable]
    public class TimelineClip
    {
        [SerializeField] string m_DisplayName = string.Empty;

        public string displayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }

        public Object asset { get; set; }
    }
}
