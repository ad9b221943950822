// Stand-in for the Unity engine's AudioClip: a sound's length (a placeholder's, from its song's
// table row, else a second: EngineLoop.ClipLength); nothing is played.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; internal set; }
    }
}
