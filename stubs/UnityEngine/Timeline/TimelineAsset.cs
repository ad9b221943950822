// Stand-in for the Unity engine's TimelineAsset: the tracks of a timeline; each track is an output.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        [SerializeField] List<TrackAsset> m_Tracks = new List<TrackAsset>();

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                foreach (var t in m_Tracks)
                    foreach (var o in t.outputs) yield return o;
            }
        }
    }
}
