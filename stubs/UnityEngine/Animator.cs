// Stand-in for the Unity engine's Animator: a model's animation player; nothing is animated.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }
    }
}
