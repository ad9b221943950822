// Stand-in for the Unity engine's AnimationCurve: the game only keeps one in a serialized field, so
// it holds nothing. Written from the game's calls; it is not the engine.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
    }
}
