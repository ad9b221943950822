// Stand-in for the Unity engine's SerializeField: marks a private field that the engine saves
// and copies on Instantiate.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
    public sealed class SerializeField : Attribute
    {
    }
}
