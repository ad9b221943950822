// Stand-in for the Unity engine's PlayableBinding: one output of a playable asset and the object
// (a track) that feeds it.
namespace UnityEngine.Playables
{
    public struct PlayableBinding
    {
        public Object sourceObject { get; set; }
    }
}
