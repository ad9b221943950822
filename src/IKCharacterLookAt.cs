/*
 * Aims this character's head at another character's head with a FinalIK AimIK component.
 * BeginLookAt finds the bone named "Bip001 Head" under both objects and stops if either is
 * missing. It then reuses or adds the AimIK, builds its chain from spine, neck and head bones, and
 * enables it. EndLookAt, which also runs on destroy, removes the component, and a later
 * BeginLookAt adds a new one.
 */
using UnityEngine;
using RootMotion.FinalIK;
using System.Collections.Generic;
/// <summary>
/// 玩家角色看向目标
/// </summary>
public class IKCharacterLookAt : MonoBehaviour{

    public GameObject m_targetCharacter;

    AimIK ik;

    /// <summary>
    /// 开始看向目标
    /// </summary>
    public void BeginLookAt(GameObject target){
        if (!target)
            return;

        // m_targetCharacter is set even when a bone search below then fails.
        m_targetCharacter = target;

        string bipHeadPath = "Bip001 Head";
        //寻找角色骨骼
        Transform targetTransform = null;
        GameHelper.FindChildRecursive(target.transform, bipHeadPath , ref targetTransform);
        if (!targetTransform) {
            return;
        }

        Transform bipHead = null;
        GameHelper.FindChildRecursive(gameObject.transform, bipHeadPath , ref bipHead);
        if (!bipHead) {
            return;
        }

        if (!ik) {
            ik = gameObject.GetComponent<AimIK>();
            if (!ik) {
                ik = gameObject.AddComponent<AimIK>();
            }
        }

        ik.solver.transform = bipHead;
        // The head's local Y axis is the aiming direction, applied at 80% weight.
        ik.solver.axis = new Vector3(0, 1);
        ik.solver.IKPositionWeight = 0.8f;

        List<Transform> transforms = new List<Transform>();

        string[] boneNames = { "Bip001 Spine1", "Bip001 Neck", "Bip001 Head" };
        GameHelper.FindChildrenRecursive(gameObject.transform , boneNames , ref transforms);
        ik.solver.SetChain(transforms.ToArray() , bipHead );
        ik.solver.target = targetTransform;
        ik.enabled = true;
    }

    /// <summary>
    /// 结束看向目标
    /// </summary>
    public void EndLookAt() {
        if (ik) {
            Destroy(ik);
        }
    }

    void OnDestroy() {
        EndLookAt();
    }
}
