// Stand-in for Final IK's AimIK, written from the game's calls: after the animation of each
// frame, it turns a bone chain so that an axis of the aimed bone points at the target.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();

        void LateUpdate()
        {
            solver.Update();
        }
    }
}
