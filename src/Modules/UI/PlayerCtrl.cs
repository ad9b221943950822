/*
 * Drives a displayed character model. Each frame it turns the object to face a target camera and
 * updates the wrapped Player. It plays animations by name from an array that callers supply. The
 * idle routine plays a random entry at once and then repeats one through InvokeRepeating, and the
 * unselect animation cancels that repeat.
 */
using NewPlayer;
using UnityEngine;

namespace Modules.UI
{
    public class PlayerCtrl : MonoBehaviour
    {
        private int m_ModelIndex;
        private Transform m_TragetCam;
        private NewPlayer.Player m_Character;
        private string[] m_AnimationNames;
        private bool m_IsRotate;

        public int ModelIndex { get { return m_ModelIndex; } set { m_ModelIndex = value; } }

        public bool IsRotate { get { return m_IsRotate; } set { m_IsRotate = value; } }

        public Transform TragetCam { get { return m_TragetCam; } set { m_TragetCam = value; } }

        public NewPlayer.Player Character { get { return m_Character; } set { m_Character = value; } }

        public string[] AnimationNames
        {
            set { m_AnimationNames = value; }
        }

        public void PlayAnimation(bool isIdle)
        {
        }

        public void PlayUnSelectAnimation()
        {
            // Index 0 is read without checking the array, so AnimationNames must be set before
            // this call.
            if (m_AnimationNames[0] != null && m_Character != null)
            {
                m_Character.PlayCommonAnim(m_AnimationNames[0]);
                // Stops the repeating idle routine so it cannot replace the unselect animation on
                // its next tick.
                CancelInvoke("RandomPlayAnimation");
            }
        }

        // 休闲动作
        public void PlayTranAnimation()
        {
            // Index 3 is read here, so the array needs at least four entries or this check throws.
            if (m_AnimationNames != null && m_AnimationNames[3] != null && m_Character != null)
            {
                RandomPlayAnimation();
                // The first repeat comes 7 seconds after the immediate call, then one every 10
                // seconds until PlayUnSelectAnimation cancels it.
                InvokeRepeating("RandomPlayAnimation", 7f, 10f);
            }
        }

        void RandomPlayAnimation()
        {
            // Integer Random.Range excludes its upper bound, so the index is 1 or 2.
            int index = Random.Range(1, 3);
            m_Character.PlayOnceAnim(m_AnimationNames[index]);
        }

        public void SetIsPlayAnimation(bool isPlayer)
        {
            m_IsRotate = isPlayer;
        }

        public void LookAtTargetCam()
        {
            if (null != m_TragetCam)
            {
                this.transform.LookAt(m_TragetCam);
            }
        }

        // Face the target camera and update the character
        void Update()
        {
            LookAtTargetCam();
            if (m_Character !=null)
            { 
            m_Character.Update();            
            }
        }
        
    }
}
