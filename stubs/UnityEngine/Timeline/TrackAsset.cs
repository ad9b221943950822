// Stand-in for the Unity engine's TrackAsset: a track of a timeline and its clips; the track is
// the source of its own output.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public abstract class TrackAsset : PlayableAsset
    {
        [SerializeField] List<TimelineClip> m_Clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() { return m_Clips.ToArray(); }

        public override IEnumerable<PlayableBinding> outputs
        {
            get { yield return new PlayableBinding { sourceObject = this }; }
        }
    }
}
