// Stand-in for the Unity engine's PlayableDirector: plays a timeline; it keeps the asset and
// whether it plays. Nothing is animated.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}
