/*
 * Popup list whose cells are the children of cellRoot, each identified by the index in its name.
 * Show moves the selection marker onto a cell and plays the fade and scale tweens forward.
 * Choosing a cell or clicking the backing box plays them in reverse and reports an index through
 * onPopupListChange; the object deactivates once the scale tween finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_PopupList_Renew : MonoBehaviour
    {
        [SerializeField]
        private GameObject boxColl;

        [SerializeField]
        private Transform cellRoot;

        [SerializeField]
        private TweenAlpha taPanel;

        [SerializeField]
        private TweenScale tsBG;

        [SerializeField]
        private Transform selected;

        private List<GameObject> cells = new List<GameObject>();

        public Action<int> onPopupListChange;

        private int      curChoose;
        #region unity method
        private void Awake()
        {
            // Tweens start disabled so nothing plays until Show.
            this.taPanel.enabled = false;
            this.tsBG.enabled    = false;
            UIEventListener.Get(this.boxColl).onClick = this.OnClickBox;
        }

        private void Start()
        {
            int i     = 0;
            int count = this.cellRoot.childCount;
            while (i < count)
            {
                GameObject gameObject = this.cellRoot.GetChild(i).gameObject;
                this.cells.Add(gameObject);
                UIEventListener.Get(gameObject).onClick = this.SelectedCell;
                i++;
            }
            // The popup starts hidden once its cells are collected, and Show activates it.
            base.gameObject.SetActive(false);
        }
        #endregion
        #region interface
        public void Show(int index)
        {
            this.curChoose = index;
            // An out-of-range index still opens the popup but leaves the marker where it was.
            if (index < this.cells.Count)
            {
                this.selected.parent        = this.cells[index].transform;
                this.selected.localPosition = new Vector3(0f, 2f, 0f);
            }
            this.taPanel.PlayForward();
            this.tsBG.PlayForward();
            base.gameObject.SetActive(true);
            // Clears the deactivate callback left by Hide so the forward play does not switch the
            // popup off.
            this.tsBG.onFinished.Clear();
        }

        public void Hide()
        {
            this.taPanel.PlayReverse();
            this.tsBG.PlayReverse();
            EventDelegate.Set(this.tsBG.onFinished, new EventDelegate.Callback(this.OnFinished));
        }
        #endregion
        #region others
        private void OnFinished()
        {
            base.gameObject.SetActive(false);
        }

        private void SelectedCell(GameObject go)
        {
            // The index comes from the cell's name after its first two characters, not from its
            // sibling position; for example, a name like "ab3" gives 3. int.Parse throws if the
            // rest is not an integer.
            int num = int.Parse(go.name.Remove(0, 2));
            if(num < cells.Count)
            {
                this.selected.parent        = this.cells[num].transform;
                this.selected.localPosition = new Vector3(0f, 2f, 0f);
            }
            this.Hide();
            if (this.onPopupListChange != null)
            {
                this.onPopupListChange(num);
            }
        }

        /// <summary>
        /// Clicking outside the cells closes the popup and reports the index passed to the last
        /// Show.
        /// </summary>
        private void OnClickBox(GameObject go)
        {
            this.Hide();
            if (this.onPopupListChange != null)
            {
                this.onPopupListChange(this.curChoose);
            }
        }

        #endregion

    }
}
