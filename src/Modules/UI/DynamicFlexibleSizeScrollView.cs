using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A list of chat lines whose rows are as high as their text: the newest line at the bottom,
    /// and above it the lines before, as many as MaxHeight holds. It has no rows of its own: the
    /// owner lends them (getItemCtrl), fills them (onInitItem) and takes them back
    /// (recycleChatInfoCell, recycleAllChatInfoCell). isLock tells the owner that the player has
    /// scrolled back, so a new line is only added, not shown with a fresh list.
    /// </summary>
    public class DynamicFlexibleSizeScrollView : MonoBehaviour
    {
        public Action<DFSItemCtrl> recycleChatInfoCell;
        public Action<List<DFSItemCtrl>> recycleAllChatInfoCell;
        public Func<DFSItemCtrl> getItemCtrl;
        public Action<DFSItemCtrl, ChatInfo, int> onInitItem;
        public Action<List<DFSItemCtrl>> onHideAllItem;

        public bool isBigHorn;
        public bool isLock;
        public eChatTagType currChatTag = eChatTagType.Total;
        /// <summary>The gap between two rows.</summary>
        public float spacing = 4f;

        [SerializeField]
        private float m_MaxHeight = 54f;
        /// <summary>The rows shown, the oldest first.</summary>
        private List<DFSItemCtrl> m_Items = new List<DFSItemCtrl>();
        private int m_Count;

        public float MaxHeight
        {
            get { return m_MaxHeight; }
            set
            {
                m_MaxHeight = value;
                Trim();
                Reposition();
            }
        }

        /// <summary>Shows the list from its last line back, as far as MaxHeight allows.</summary>
        public void ShowAllItems(List<ChatInfo> list)
        {
            RecycleAllChatInfoCell();
            float height = 0f;
            for (int i = list.Count - 1; i >= 0 && height < m_MaxHeight; i--)
            {
                DFSItemCtrl item = Lend(list[i], i);
                m_Items.Insert(0, item);
                height += item.GetContentHeight() + spacing;
            }
            m_Count = list.Count;
            Trim();
            Reposition();
        }

        /// <summary>Adds a line under the others; lines pushed out at the top go back.</summary>
        public void ShowSingleItem(ChatInfo info, bool isAdd)
        {
            m_Items.Add(Lend(info, isAdd ? m_Count++ : m_Count - 1));
            Trim();
            Reposition();
        }

        public void RecycleAllChatInfoCell()
        {
            if (onHideAllItem != null)
                onHideAllItem(m_Items);
            if (recycleAllChatInfoCell != null)
                recycleAllChatInfoCell(m_Items);
            m_Items.Clear();
        }

        private DFSItemCtrl Lend(ChatInfo info, int index)
        {
            DFSItemCtrl item = getItemCtrl();
            item.cachedTransform.parent = transform;
            item.cachedTransform.localScale = Vector3.one;
            item.cachedGameObject.SetActive(true);
            onInitItem(item, info, index);
            return item;
        }

        /// <summary>Gives back the oldest rows while the rest are over MaxHeight; the newest stays.</summary>
        private void Trim()
        {
            while (m_Items.Count > 1 && Height(1) >= m_MaxHeight)
            {
                DFSItemCtrl item = m_Items[0];
                m_Items.RemoveAt(0);
                if (recycleChatInfoCell != null)
                    recycleChatInfoCell(item);
            }
        }

        /// <summary>The height of the rows from index on.</summary>
        private float Height(int from)
        {
            float height = 0f;
            for (int i = from; i < m_Items.Count; i++)
                height += m_Items[i].GetContentHeight() + spacing;
            return height;
        }

        /// <summary>Stacks the rows from the top down.</summary>
        private void Reposition()
        {
            float y = 0f;
            for (int i = 0; i < m_Items.Count; i++)
            {
                m_Items[i].cachedTransform.localPosition = new Vector3(0f, y, 0f);
                y -= m_Items[i].GetContentHeight() + spacing;
            }
        }
    }
}
