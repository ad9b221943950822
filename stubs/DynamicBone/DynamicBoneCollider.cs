// Stand-in for the Dynamic Bone library's collider, written from the game's calls: a sphere that
// a costume's swinging bones keep out of. The game only keeps a character's list of them
// (ICharacterCostumeFun.BoneColliderList); no bone physics runs here.
using UnityEngine;

public class DynamicBoneCollider : MonoBehaviour
{
}
