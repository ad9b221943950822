/*
 * Moves zoomTrans around a circle in its parent's local XY plane while the object is active. Each
 * Update advances the angle by the frame time and repositions zoomTrans. Show restarts the motion
 * from angle zero before activating the object, and Hide deactivates it.
 */
using Common;
using UnityEngine;

namespace Modules.UI
{ 
    /// <summary>
    /// 相遇声纳自动接近统一操作类
    /// </summary>
    public class AutoComeAcrossCtrl : MonoBehaviour
    {
        /// <summary>
        /// 接近物质运动速度
        /// </summary>
        [SerializeField] float speed;
        /// <summary>
        /// 接近运动半径
        /// </summary>
        [SerializeField] float radius;
        /// <summary>
        /// 接近物质
        /// </summary>
        [SerializeField] Transform zoomTrans;
        /// <summary>
        /// 接近目标
        /// </summary>
        [SerializeField] Transform targetTrans;

        /// <summary>
        /// Lazily cached gameObject, filled on the first cachedGameObject read.
        /// </summary>
        GameObject obj = null;
        float angle = 0;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = gameObject;
                }

                return obj;
            }
        }

        void Update()
        {
            // The angle counts elapsed seconds, not degrees. It wraps to zero after 360 seconds.
            angle += Time.deltaTime;
            if (angle >= 360)
            {
                angle = 0;
            }
            RefreshZoomPos(angle);
        }

        /// <summary>
        /// 设置对应角度数对应接近物质
        /// </summary>
        void RefreshZoomPos(float angle)
        {
            // The angle counts as radians once scaled by speed. For example, radius 100, speed 1
            // and angle 1.5708 give a position of about (0, 100, 0).
            zoomTrans.localPosition = new Vector3(radius * Mathf.Cos(angle * speed), radius * Mathf.Sin(angle * speed), 0);
      
        }

        public void Show()
        {
            angle = 0;
            cachedGameObject.SetActive(true);

        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }
    }

}
