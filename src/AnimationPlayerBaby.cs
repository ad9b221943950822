using UnityEngine;

/// <summary>
/// The component that plays a baby model's animations; the hot-fix start adds one to a
/// throwaway object so that the Lua side finds the type.
/// </summary>
public class AnimationPlayerBaby : MonoBehaviour
{
}
