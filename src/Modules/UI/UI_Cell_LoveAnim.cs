/*
 * Moves a sprite from a start point to an end point along a randomly bent quadratic Bezier curve
 * while fading it. At the end it hides the sprite and passes itself to the finish callback. Play
 * sets the curve, duration and state and activates the object. Update then advances progress while
 * IsPlay is true.
 */
using UnityEngine;

namespace Modules.UI
{
	public class UI_Cell_LoveAnim : MonoBehaviour {

        public bool IsPlay { get; private set; }
        /// <summary>
        /// Travel speed in units per second; the duration is the distance divided by this value.
        /// </summary>
        [Range(0.1f,5f)]
        public float moveTimeSeed = 3;
       
        Transform mTrans;
        public Transform CachedTransform
        {
            get
            {
                if (mTrans==null)
                {
                    mTrans = transform;
                }

                return mTrans;
            }
        }

        GameObject mGo;
        public GameObject CachedGameObject
        {
            get
            {
                if (mGo==null)
                {
                    mGo = gameObject;
                }

                return mGo;
            }
        }

        UISprite mSp;
        public UISprite CachedUISp
        {
            get
            {
                if (mSp == null)
                {
                    mSp = GetComponent<UISprite>();
                }

                return mSp;
            }
        }

        Vector3 bPos;
        Vector3 ePos;
        Vector3 cPos;//曲线中间点
        Vector3 a0Pos;//控制点
        float moveTime;
        float distance;
        float dtTime;
        System.Action<UI_Cell_LoveAnim> onFinishAnim;

        /// <summary>
        /// 第一个参数启点坐标，第二个参数终点坐标，第三个参数为动画结束回调
        /// </summary>
        public void Play(Vector3 b, Vector3 e, System.Action<UI_Cell_LoveAnim> onFinish)
        {
            this.onFinishAnim = onFinish;
            this.bPos = b;
            this.ePos = e;
            // The curve's middle point lies 40 to 60 percent of the way from start to end.
            cPos = Vector3.Lerp(b, e, Random.Range(0.4f, 0.6f));             
            distance = Vector3.Distance(bPos, ePos);
            // The bend is 20 to 50 percent of the distance, and a random sign picks which side of
            // the line it falls on.
            float r = Random.Range(0.2f, 0.5f) * distance*( Random.Range(0,2)==0? -1:1);
            // Rotating the direction by 90 degrees about Z gives a perpendicular in the XY plane.
            // Going from (0,0,0) to (10,0,0) with middle (5,0,0) and r 3, the control point is
            // (5,-3,0).
            a0Pos = cPos + Quaternion.Euler(0, 0, 90) * (bPos - cPos).normalized * r;

            moveTime = distance/moveTimeSeed;
            dtTime = 0;
            this.IsPlay = true;
            CachedTransform.position = bPos;
            CachedGameObject.SetActive(true);
            CachedUISp.alpha = 1;
        }

        private void Update()
        {
            if (IsPlay)
            {
                // Progress runs from 0 to 1. Once it passes 1, the animation stops, hides the
                // object and calls back once.
                float val = dtTime / moveTime;
                if (val > 1)
                {
                    IsPlay = false;
                    CachedGameObject.SetActive(false);

                    if (null!= onFinishAnim)
                    {
                        onFinishAnim(this);
                    }
                }
                // Progress advances by Time.fixedDeltaTime on each Update call.
                dtTime += Time.fixedDeltaTime;
                CachedTransform.position = Bezier(val, bPos, ePos, a0Pos);
                // Alpha stays at 1 up to progress 0.5, then falls linearly: it is 0.75 at progress
                // 0.75 and 0.5 at the end.
                CachedUISp.alpha = Mathf.Clamp01(1-(val-0.5f));
            }
        }

        /// <summary>
        /// This is the expanded form of (1-t)^2 v0 + 2t(1-t) a0 + t^2 v1. At t 0 it gives v0 and at
        /// t 1 it gives v1, while a0 only pulls the path.
        /// </summary>
        Vector3 Bezier(float t,  Vector3 v0, Vector3 v1, Vector3 a0)
        {
          
            Vector3 result = new Vector3();
            result.x = t * t * (v1.x - 2 * a0.x + v0.x) + v0.x + 2 * t * (a0.x - v0.x);
            result.y = t * t * (v1.y - 2 * a0.y + v0.y) + v0.y + 2 * t * (a0.y - v0.y);
            result.z = t * t * (v1.z - 2 * a0.z + v0.z) + v0.z + 2 * t * (a0.z - v0.z);
            return result;
         }
    }
}
