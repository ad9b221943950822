/*
 * Turns one touch press-and-release into one of four static swipe events. On press, OnPress stores
 * the first touch's position. On release it stores the position again and calls EventHandle, which
 * takes the release-minus-press offset and checks only the axis chosen by the shared static
 * slideDir.
 */
using JaldeLio;
using UnityEngine;
namespace Modules.UI
{
    public enum eSlideInPage
    {
        Horizontal = 0,
        Vertical = 1,
        None = 2
    }
	public class SlideInPage : MonoBehaviour
	{
		public delegate void SlideUpHandle();
		public static event SlideInPage.SlideUpHandle EvSlideUp;
		public delegate void SlideDownHandle();
		public static event SlideInPage.SlideDownHandle EvSlideDown;
		public delegate void SlideLeftHandle();
		public static event SlideInPage.SlideLeftHandle EvSlideLeft;
        public delegate void SlideRightHandle();
        public static event SlideInPage.SlideRightHandle EvSlideRight;

        /// <summary>
        /// Shared by every instance. Horizontal tests only x, Vertical tests only y, and None skips
        /// both branches, so no event fires.
        /// </summary>
        public static eSlideInPage slideDir = eSlideInPage.Horizontal;
		/// <summary>
		/// Minimum travel along the active axis. The test is strict, so a swipe of exactly 30 units
		/// fires nothing.
		/// </summary>
		private float limitRange = 30f;
		private Vector3 startPos = Vector2.zero;
		private Vector3 endPos = Vector2.zero;
		private Vector3 offsetVec3 = Vector2.zero;
		private void OnPress(bool isDown)
		{
			if (isDown)
			{
                startPos = Input.touches[0].position;
			}
			else
			{
                endPos = Input.touches[0].position;
				this.EventHandle();
			}
		}
		private void EventHandle()
		{
			// Example: press at (100,200) and release at (60,210) give an offset of (-40,10).
			// Horizontal fires EvSlideLeft because 40 > 30; Vertical fires nothing because 10 is
			// not above 30.
			this.offsetVec3 = this.endPos - this.startPos;
            if (SlideInPage.slideDir == eSlideInPage.Horizontal)
            {
                if (Mathf.Abs(this.offsetVec3.x) > this.limitRange)
                {
                    if (this.offsetVec3.x > 0f)
                    {
                        SlideInPage.EvSlideRight();
                    }
                    else
                    {
                        if (this.offsetVec3.x < 0f)
                        {
                            SlideInPage.EvSlideLeft();
                        }
                    }
                }
            }
            else if (SlideInPage.slideDir == eSlideInPage.Vertical)
            {
			    if (Mathf.Abs(this.offsetVec3.y) > this.limitRange)
			    {
				    if (this.offsetVec3.y > 0f)
				    {
					    SlideInPage.EvSlideUp();
				    }
				    else
				    {
					    if (this.offsetVec3.y < 0f)
					    {
						    SlideInPage.EvSlideDown();
					    }
				    }
			    }
            }
		}
	}
}
