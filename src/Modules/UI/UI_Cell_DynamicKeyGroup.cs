/*
 * Shows one beat of dynamic arrow keys. InitKeys picks arrow sprites and hides unused slots.
 * PlayPlanAnim runs a height tween over one beat, and the alpha tween wired in Start fades it
 * afterwards. SetScoreRatio and MissKeys mark the beat's outcome.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_DynamicKeyGroup : MonoBehaviour
    {
        [SerializeField]
        public UISprite[] arrows;
        [SerializeField]
        private UISprite scoreRatio;
        [SerializeField]
        private UICenterGrid centerGrid;
        [SerializeField]
        private TweenHeight tHeightPlan;
        [SerializeField]
        private TweenAlpha tAlphaPlan;

        const string strFormatArrowName = "arrow_{0}{1}";//{crazy or normal} {arrow dir}

        void Start()
        {
            tHeightPlan.SetOnFinished(OnTHeightPlanFinish);
        }

        void OnTHeightPlanFinish()
        {
            tAlphaPlan.ResetToBeginning();
            tAlphaPlan.PlayForward();
        }

        public void InitKeys(Dance.DynamicOneBeatKeys beat, bool isCrazy, bool isDeath)
        {
            //设置每个箭头显示与否
            int crazyOrdeath = 0;
            // The style index is 2 only when crazy and death are both set; crazy alone, death
            // alone or neither gives 1.
            if (isCrazy && isDeath)
            {
                crazyOrdeath = 2;
            }
            else
            {
                crazyOrdeath = 1;
            }


            {
                int arrowDir = 0;
                for (int i = 0, imax = arrows.Length; i < imax; ++i)
                {
                    if (i < beat.arrows.Length)
                    {
                        arrowDir = (int)beat.arrows[i].ArrowDir;
                        // Example: style 2 with arrow direction 3 gives sprite "arrow_23". The
                        // color is reset to white to undo an earlier MissKeys.
                        arrows[i].spriteName = string.Format(strFormatArrowName, crazyOrdeath, arrowDir);
                        arrows[i].cachedGameObject.SetActive(true);
                        arrows[i].color = Color.white;
                    }
                    else
                        arrows[i].cachedGameObject.SetActive(false);
                }
            }


            // Re-centers the grid after slots were shown or hidden, so the visible arrows stay
            // centered.
            centerGrid.Reposition();

            tHeightPlan.gameObject.SetActive(false);
            scoreRatio.cachedGameObject.SetActive(false);
        }

        public void PlayPlanAnim(float oneBeatTime)
        {
            // Stops any running fade and sets full opacity, so the height tween is visible from
            // its first frame.
            tAlphaPlan.enabled = false;
            tAlphaPlan.value = 1.0f;
            tHeightPlan.gameObject.SetActive(true);
            tHeightPlan.duration = oneBeatTime;

            tHeightPlan.ResetToBeginning();
            tHeightPlan.PlayForward();
        }

        public void SetScoreRatio(uint ratio)
        {
            scoreRatio.cachedGameObject.SetActive(true);
            // The sprite name is the ratio followed by '%', e.g. 50 gives "50%".
            scoreRatio.spriteName = ratio.ToString() + "%";
            scoreRatio.MakePixelPerfect();
        }

        public void MissKeys(int beginIndex)
        {
            // Darkens every arrow from beginIndex to the end; InitKeys restores white on the next
            // beat.
            for (int i = beginIndex; i < arrows.Length; ++i)
            {
                arrows[i].color = Color.black;
            }
        }
    }

}
