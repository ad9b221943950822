using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The timing calibration's bubble: a ring that closes in once a beat, so the player can see
    /// whether the tick is heard before or after the ring meets the bubble.
    /// </summary>
    public class UI_SingleNote_Adjust : MonoBehaviour
    {
        /// <summary>The closing ring; its duration is set before each play.</summary>
        public TweenScale tweenScale_circle;

        /// <summary>Closes the ring once from its start.</summary>
        public void Play()
        {
            tweenScale_circle.ResetToBeginning();
            tweenScale_circle.PlayForward();
        }
    }
}
