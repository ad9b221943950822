// Stand-in for the Unity engine's AudioClip: a sound's length and format; nothing is played.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; internal set; }

        public int samples { get; internal set; }

        public int channels { get; internal set; } = 2;

        public int frequency { get; internal set; } = 44100;
    }
}
