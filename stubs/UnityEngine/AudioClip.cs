// Stand-in for the Unity engine's AudioClip: a sound's length; nothing is played.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; internal set; }
    }
}
