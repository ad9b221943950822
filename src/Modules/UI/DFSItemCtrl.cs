using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A row of a DynamicFlexibleSizeScrollView: the chat line it shows, its place in the list, and
    /// the height its content takes, which the view stacks the rows by.
    /// </summary>
    public abstract class DFSItemCtrl : MonoBehaviour
    {
        private GameObject m_Obj;
        private Transform m_Tf;

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                    m_Obj = gameObject;
                return m_Obj;
            }
        }

        public Transform cachedTransform
        {
            get
            {
                if (m_Tf == null)
                    m_Tf = transform;
                return m_Tf;
            }
        }

        public ChatInfo Data { get; private set; }

        public int Index { get; private set; }

        public void SetData(ChatInfo data, int index)
        {
            Data = data;
            Index = index;
        }

        public abstract float GetContentHeight();
    }
}
