/*
 * Spins the object about the Y axis at half a degree per second.
 */
using UnityEngine;

namespace Modules.UI
{
    public class SkyModelCtrl : MonoBehaviour
    {
        private float m_Speed = 0.5f;

        void Update()
        {
            transform.Rotate(0, -Time.deltaTime * m_Speed, 0);
        }
    }
}
