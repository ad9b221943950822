/*
 * Shows one star slot that stays behind a placeholder label until a progress value reaches its
 * threshold. It then plays the star's tweeners and shows the count label when the first tweener
 * finishes. Init must run first: it fetches the tweeners, resets visibility and picks a gold or
 * blue sprite from the item id. ShowDrop is then polled with the current value.
 */
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 因为用到掉落动画(震动...)，所以没有做成一般的cell(由使用者去挂载脚本等)，而是直接用的预设
    /// 此cell只负责显示星星是否收集，具体收集到的数量由外面调的数量决定
    /// </summary>  
	public class UI_Cell_DropStar : UnityEngine.MonoBehaviour
    {
        static string[] starName = new string[] { "staryellow_b", "starblue_b" };

        public UISprite spStar;
        public UILabel lblCount;
        public UILabel lblUnknown;
        /// <summary>
        /// 到达这个值之后显示星星掉落
        /// </summary>
        public float TargetValue;
        /// <summary>
        /// 已经掉落锕
        /// </summary>
        bool isShowDrop = false;

        UITweener[] tweeners;
        public void Init(float plan, uint id, uint count)
        {
            TargetValue = plan;
            isShowDrop = false;

            // ShowDrop reuses this array, so it depends on Init having run.
            tweeners = this.spStar.GetComponents<UITweener>();
            this.spStar.cachedGameObject.SetActive(false);
            this.lblCount.cachedGameObject.SetActive(false);
            this.lblUnknown.cachedGameObject.SetActive(true);
            for (var i = 0; i < tweeners.Length; i++)
            {
                tweeners[i].enabled = false;
            }

            // An item whose id matches the gold star consume id gets the first sprite, and any
            // other id gets the second.
            if (id == Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.GoldStar))
            {
                spStar.spriteName = starName[0];
            }
            else
            {
                spStar.spriteName = starName[1];
            }
            this.lblCount.text = string.Format("x{0}", count.ToString());
        }
        public bool ShowDrop(float curValue)
        {
            // Returns true only on the call where the value first reaches the target. With
            // TargetValue 0.5, the values 0.4, 0.6 and 0.7 return false, true, false.
            if (!isShowDrop)
            {
                if (curValue >= TargetValue)
                {
                    isShowDrop = true;

                    this.spStar.cachedGameObject.SetActive(true);
                    this.lblUnknown.cachedGameObject.SetActive(false);
                    for (var i = 0; i < tweeners.Length; i++)
                    {
                        tweeners[i].ResetToBeginning();
                        tweeners[i].PlayForward();

                        if (i == 0)
                        {
                            // The count label is shown only through this callback on the first
                            // tweener.
                            tweeners[i].SetOnFinished(OnShowStarFinished);
                        }
                    }

                    return true;
                }
            }

            return false;
        }
        void OnShowStarFinished()
        {
            this.lblCount.cachedGameObject.SetActive(true);
        }
    }
}
