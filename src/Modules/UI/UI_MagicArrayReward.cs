/*
 * Reveals magic array rewards. Show fills one reward cell per id, hides the remaining cells, and
 * counts the shown ones in maxCount. Each cell reports through CellItemTweenFinish when its
 * animation ends. When the last report arrives the OK button appears, with a crit scale tween when
 * there is more than one reward. OK hides the panel and then runs the callback given to Show.
 */
using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public class UI_MagicArrayReward : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_MagicArrayRewardItem[] rewardItems;
        [SerializeField]
        private GameObject btnOK;
        [SerializeField]
        private GameObject btnRoot;
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private TweenScale tsCrit;

        private Action closeCallback;

        private void Start()
        {
            UIEventListener.Get(btnOK).onClick = OnClickBtnOK;
        }

        /// <summary>
        /// These counters are reset by every Show. currCount counts finished cell animations.
        /// </summary>
        private ushort currCount = 0;
        private ushort maxCount = 0;


        public void Show(List<ushort> listIDs,Action callback)
        {
            tsCrit.gameObject.SetActive(false);
            btnRoot.SetActive(false);
            root.SetActive(true);
            closeCallback = callback;
            currCount = 0;
            maxCount = 0;
            // Ids beyond the number of reward cells are neither shown nor counted. The boolean
            // tells each cell whether several rewards are shown.
            for (int i = 0,count=rewardItems.Length; i < count; i++)
            {
                if (i < listIDs.Count)
                {
                    maxCount += 1;
                    rewardItems[i].Show(listIDs[i], listIDs.Count > 1, this);
                }
                else
                {
                    rewardItems[i].Hide();
                }

            }
        }
        public void Hide()
        {
            root.SetActive(false);
            for (int i = 0, count = rewardItems.Length; i < count; i++)
            {
                rewardItems[i].Hide();
            }
        }

        void OnClickBtnOK(GameObject go)
        {
            Hide();
            // Hide runs before the callback, so the callback sees the panel already closed.
            if (closeCallback != null)
            {
                closeCallback();
            }
        }

        public void CellItemTweenFinish()
        {
            currCount += 1;
            // The button appears on the report that matches the count. For example, with three ids
            // it appears on the third call.
            if (maxCount == currCount)
            {
                if (maxCount > 1)
                {
                    tsCrit.gameObject.SetActive(true);
                    tsCrit.ResetToBeginning();
                    tsCrit.PlayForward();
                }
                btnRoot.SetActive(true);               
            }
        }
    }
}
