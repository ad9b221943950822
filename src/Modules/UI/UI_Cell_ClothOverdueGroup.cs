/*
 * Shows a panel listing expired outfit items as a horizontal strip of pooled item cells taken from
 * UI_ClothGroupsWnd. OnShow fills the strip and keeps a callback; the close and confirm buttons
 * both call OnHide, which returns the cells to the pool, hides the panel and then runs the
 * callback.
 */
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_ClothOverdueGroup : MonoBehaviour
    {
        [SerializeField]
        private Transform clothItemRoot;
        [SerializeField]
        private UILabel hintLabel;
        [SerializeField]
        private GameObject m_CloseBtn;
        [SerializeField]
        private GameObject m_ConfimBtn;
        /// <summary>
        /// Horizontal spacing between item cells; for example, the item at index 2 is placed at
        /// 228.
        /// </summary>
        [SerializeField]
        private float itemCellWidth = 114f;

        private Transform m_Trans;
        private GameObject m_Obj;

        /// <summary>
        /// Set in each OnShow and used by OnHide to return the cells it handed out.
        /// </summary>
        private UI_ClothGroupsWnd clothGroupWnd;
        private List<UI_Cell_ClothItem> clothList = new List<UI_Cell_ClothItem>();
        /// <summary>
        /// Stored by OnShow and invoked once per OnHide after the panel hides; null means nothing
        /// runs.
        /// </summary>
        private Action m_Callback;
        /// <summary>
        /// 自身的物体
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = this.gameObject;
                }
                return this.m_Obj;
            }
        }

        /// <summary>
        /// 自身的位置信息
        /// </summary>
        public Transform cachedTransform
        {
            get
            {
                if (this.m_Trans == null)
                {
                    this.m_Trans = this.transform;
                }
                return this.m_Trans;
            }
        }

        /// <summary>
        /// Both buttons close the panel the same way; these handlers are hooked in Start, when the
        /// object first becomes active.
        /// </summary>
        private void Start()
        {
            UIEventListener.Get(m_CloseBtn).onClick = OnHide;
            UIEventListener.Get(m_ConfimBtn).onClick = OnHide;
        }

        /// <summary>
        /// Adds one pooled cell per item ID in list order, spaced itemCellWidth apart, then shows
        /// the panel and keeps the callback for OnHide.
        /// </summary>
        public void OnShow(List<uint> itemIDs, Action callback)
        {
            clothGroupWnd = (UI_ClothGroupsWnd)UIManager.GetUIWnd(UIFlag.ui_cloth_groups);
            for (int i = 0, count = itemIDs.Count; i < count; i++)
            {
                UI_Cell_ClothItem cell = clothGroupWnd.GetClothItemCell();
                cell.cachedTransform.parent = clothItemRoot;
                cell.cachedTransform.localScale = Vector3.one;
                cell.cachedTransform.localRotation = Quaternion.identity;
                cell.cachedTransform.localPosition = new Vector3(i * itemCellWidth, 0f, 0f);
                cell.cachedGameObject.SetActive(true);
                cell.OnShow(itemIDs[i]);
                clothList.Add(cell);
            }
            cachedGameObject.SetActive(true);
            m_Callback = callback;
        }

        /// <summary>
        /// Recycles every cell before clearing the list so none stays attached here, hides the
        /// panel and only then calls the stored callback.
        /// </summary>
        public void OnHide(GameObject go)
        {
            for (int j = 0, count = clothList.Count; j < count; j++)
            {
                clothGroupWnd.RecycleClothItemCell(clothList[j]);
            }
            clothList.Clear();
            cachedGameObject.SetActive(false);
            if (m_Callback != null)
            {
                m_Callback();
            }
        }
    }
}
