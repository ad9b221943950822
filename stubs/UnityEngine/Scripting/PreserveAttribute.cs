// Stand-in for the Unity engine's Preserve: keeps code that the engine's linker would strip.
using System;

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class PreserveAttribute : Attribute
    {
    }
}
