// Stand-in for the Unity engine's PlayableAsset: an asset that a PlayableDirector plays; it names
// its outputs.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual IEnumerable<PlayableBinding> outputs { get { yield break; } }
    }
}
