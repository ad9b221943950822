// Stand-in for the Unity engine's RuntimePlatform: the platforms the game asks about.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }
}
