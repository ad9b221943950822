using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 头顶信息: the root the name boards over the roles' heads hang under; a window hides them
    /// all at once.
    /// </summary>
    public class BillboardUI
    {
        private GameObject m_ParentRoot;

        public Transform ParentRoot
        {
            get
            {
                if (m_ParentRoot == null)
                {
                    m_ParentRoot = new GameObject("BillboardUI");
                    GameObject uiRoot = GameObject.Find("UI Root");
                    if (uiRoot != null)
                    {
                        m_ParentRoot.transform.parent = uiRoot.transform;
                    }
                }
                return m_ParentRoot.transform;
            }
        }

        public void SetParentRootActive(bool active)
        {
            ParentRoot.gameObject.SetActive(active);
        }

        public void Destroy()
        {
            if (m_ParentRoot != null)
            {
                Object.Destroy(m_ParentRoot);
                m_ParentRoot = null;
            }
        }
    }
}
