// Stand-in for the Unity engine's SystemLanguage: the language of the machine.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10
    }
}
