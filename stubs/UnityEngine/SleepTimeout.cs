// Stand-in for the Unity engine's SleepTimeout: the screen's sleep settings.
namespace UnityEngine
{
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
