/*
 * Keeps one node in a tree of badges, showing its widget when its own condition holds or when any
 * descendant's condition holds. Nodes reach their parents and children only through ids looked up
 * in RedPointManager, so a parent must be registered before its children for the link to form.
 * Changing a condition refreshes the node and each ancestor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UtilRp
{
    public class RedPoint
    {
        public NodeId Id;
        public bool Satisfy = false; //自身条件是否满足

        public NodeId ParentNode = NodeId.None; //父节点
        public List<NodeId> ChildNodes = new List<NodeId>(); //子节点




        /// <summary>
        /// Created lazily by CreateUI. While it is null, refreshes of this node do nothing, but the
        /// node's Satisfy still counts for its ancestors.
        /// </summary>
        private LittleRedPointWidget m_ui;

        /// <summary>
        /// Called from RedPointManager.AddRedPoint. If the parent id is not registered yet, no
        /// child link is made, and the parent's badge will ignore this node.
        /// </summary>
        internal RedPoint(NodeId selfNode, NodeId parentNodes)
        {
            ParentNode = parentNodes;
            Id = selfNode;
            if (parentNodes != NodeId.None)
            {
                RedPoint parent = RedPointManager.Singleton.GetRedPointById(parentNodes);
                if (parent != null)
                {
                    parent.AddChild(selfNode);
                }
            }
        }

        public void CreateUI(UIWidget parent, Vector3 pos)
        {
            if (m_ui == null)
            {
                // The new widget is synced to the current state as soon as it is created.
                m_ui = LittleRedPointWidget.Create(parent, pos);
                ShowOrHideUI();
            }
        }

        public void AddChild(NodeId id)
        {
            if (!ChildNodes.Contains(id))
            {
                ChildNodes.Add(id);
            }
        }

        public void SetCondition(bool satisfy)
        {
            // Setting the same value again does nothing. Example: in chain A, B, C, calling
            // C.SetCondition(true) refreshes B, then A (both shown, because the search under them
            // reaches C), then C itself.
            if (Satisfy != satisfy)
            {
                Satisfy = satisfy;
                if (ParentNode != NodeId.None)
                {
                    RedPoint parent = RedPointManager.Singleton.GetRedPointById(ParentNode);
                    // Refreshes each ancestor's badge without changing its own condition.
                    while (parent != null)
                    {
                        parent.ShowOrHideUI();
                        parent = parent.ParentNode != NodeId.None ? RedPointManager.Singleton.GetRedPointById(parent.ParentNode) : null;
                    }
                }
                ShowOrHideUI();
            }
        }

        private void ShowOrHideUI()
        {
            if (m_ui == null)
                return;

            if (Satisfy)
            {
                m_ui.Show = true;
            }
            else
            {
                m_ui.Show = RecursionChild(ChildNodes);
            }
        }

        /// <summary>
        /// Depth-first search that stops at the first satisfied descendant. Every child id must
        /// resolve to a node in RedPointManager.
        /// </summary>
        private bool RecursionChild(List<NodeId> childNodes)
        {
            foreach (NodeId child in childNodes)
            {
                RedPoint childNode = RedPointManager.Singleton.GetRedPointById(child);
                if (childNode.Satisfy)
                {
                    return true;
                }
                else
                {
                    bool satisfy = RecursionChild(childNode.ChildNodes);
                    if (satisfy)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
