// Stand-in for the Unity engine's HideInInspector: hides a field from the editor's inspector; the
// field is still saved.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute
    {
    }
}
