/*
 * Animates one slot-machine column made of two tiles that slide downward in Update while rolling.
 * When the upper tile reaches the lower tile's starting height, both snap back to their origins
 * and the lower tile takes the upper's sprite. The upper tile then gets the next sprite in the
 * star, moon, sun cycle, and the speed drops by one step. Rolling sets the target step count, and
 * the column stops and invokes onRollingFinish after exactly that many steps. Start records the
 * origin positions and cycle length that Update depends on.
 */
using System;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 每列转动条
    /// </summary>
    public class UI_LotteryLine : MonoBehaviour
    {

        /// <summary>
        /// The array order defines the cycle, and the upper tile always receives index
        /// (rollingCount + 1) % 3.
        /// </summary>
        public static string[] ItemImageName = new string[3]
        {
            "sp_star",
            "sp_moon",
            "sp_sun",
        };

        public UI_Cell_LotteryTile tileUp;
        public UI_Cell_LotteryTile tileDown;

        private Vector3 originPosUp;
        private Vector3 originPosDown;

        private float rollSpeed = 0;
        private int rollingCount = 0;
        private int rollingCountTarget = 0;
        private float rollCount = 0;

        private const float maxRollSpeed = 4f;
        private const float minRollSpeed = 0.8f;

        private bool isRolling;

        private int tileCount;

        private int LotteryItemTypeCount;

        public Action onRollingFinish;

        void Start()
        {
            rollCount = 3;
            originPosUp = tileUp.cachedTransform.localPosition;
            originPosDown = tileDown.cachedTransform.localPosition;
            LotteryItemTypeCount = ItemImageName.Length;
        }

        /// <summary>
        /// 重置位置和图片
        /// </summary>
        public void Reset()
        {
            tileUp.cachedTransform.localPosition = originPosUp;
            tileDown.cachedTransform.localPosition = originPosDown;

            // Reset puts star on the upper tile and moon on the lower tile.
            tileUp.spItem.spriteName = UI_LotteryLine.ItemImageName[0];
            tileDown.spItem.spriteName = UI_LotteryLine.ItemImageName[1];
        }

        void Update()
        {
            if (isRolling)
            {
                tileUp.cachedTransform.Translate(Vector3.down * Time.deltaTime * rollSpeed);
                tileDown.cachedTransform.Translate(Vector3.down * Time.deltaTime * rollSpeed);

                if (tileUp.cachedTransform.localPosition.y <= originPosDown.y)
                {
                    tileDown.cachedTransform.localPosition = new Vector3(tileDown.cachedTransform.localPosition.x, originPosDown.y, tileDown.cachedTransform.localPosition.z);
                    tileUp.transform.localPosition = new Vector3(tileUp.cachedTransform.localPosition.x, originPosUp.y, tileUp.cachedTransform.localPosition.z);
                    rollingCount++;

                    tileDown.spItem.spriteName = tileUp.spItem.spriteName;
                    // After step 1 the upper tile gets index 2, sp_sun. After the final step N the
                    // lower tile holds index N % 3 whenever N is at least 2.
                    tileUp.spItem.spriteName = UI_LotteryLine.ItemImageName[(rollingCount + 1) % LotteryItemTypeCount];

                    // With N = stopType + 3 * count steps, each step removes 3.2 / N, so the speed
                    // falls from 4 to 0.8 at the end. For example, stopType 1 and count 2 give N =
                    // 7 and a step of about 0.457.
                    rollSpeed -= (maxRollSpeed - minRollSpeed) / (rollingCountTarget + LotteryItemTypeCount * rollCount);
                }

                // Because N % 3 equals stopType % 3 for whole counts, a roll with stopType 2 and
                // count 3 runs 11 steps and leaves sp_sun on the lower tile.
                if (rollingCount == rollingCountTarget + LotteryItemTypeCount * rollCount)
                {
                    isRolling = false;
                    if (onRollingFinish != null)
                    {
                        onRollingFinish.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the step counter and starts at full speed. stopType only adjusts the total step
        /// count.
        /// </summary>
        public void Rolling(int stopType, int count)
        {
            rollingCount = 0;
            rollSpeed = maxRollSpeed;
            rollingCountTarget = stopType;
            rollCount = count;
            isRolling = true;
        }
    }
}
