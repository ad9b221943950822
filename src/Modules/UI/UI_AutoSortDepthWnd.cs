using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A window that comes up over the windows already shown: each time it shows, its panels are
    /// given depths above every panel under the UI root that is not its own, keeping their order.
    /// The window names its flag in the UIFlag property.
    /// </summary>
    public abstract class UI_AutoSortDepthWnd : UIWndBase
    {
        protected abstract UIFlag UIFlag { get; }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            SortDepth();
        }

        private void SortDepth()
        {
            UIPanel[] own = GetComponentsInChildren<UIPanel>(true);
            if (own.Length == 0)
                return;
            HashSet<UIPanel> ownSet = new HashSet<UIPanel>(own);
            int top = int.MinValue;
            foreach (UIPanel panel in transform.root.GetComponentsInChildren<UIPanel>())
            {
                if (!ownSet.Contains(panel) && panel.depth > top)
                    top = panel.depth;
            }
            int lowest = int.MaxValue;
            foreach (UIPanel panel in own)
                lowest = Mathf.Min(lowest, panel.depth);
            if (top == int.MinValue || lowest > top)
                return;
            int shift = top + 1 - lowest;
            foreach (UIPanel panel in own)
                panel.depth += shift;
        }
    }
}
