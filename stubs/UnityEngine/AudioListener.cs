// Stand-in for the Unity engine's AudioListener: the ears of the scene; it keeps its flags.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

        public static bool pause { get; set; }
    }
}
