using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The drop-down of horn types in the auto-horn window, one cell a name of the window's
    /// m_HornNames; a cell's GameObject name is its horn index, which a click hands back to the
    /// window.
    /// </summary>
    public class UI_AutoHorn_Popups : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_Prefab;
        [SerializeField]
        private GameObject m_CellParent;
        [SerializeField]
        private Transform m_Select;
        [SerializeField]
        private UISprite m_SpriteBG;
        [SerializeField]
        private float m_OffsetY = 30f;

        private UI_ChatAutoHorn m_HornWnd;
        private List<GameObject> m_ListObj = new List<GameObject>();

        /// <summary>Builds the cells from the last name up, so the first stands at the top.</summary>
        public void InitOnAwake(UI_ChatAutoHorn hornWnd)
        {
            m_HornWnd = hornWnd;
            List<string> names = hornWnd.m_HornNames;
            for (int i = names.Count - 1, index = 0; i >= 0; i--, index++)
            {
                GameObject go = NGUITools.AddChild(m_CellParent, m_Prefab);
                go.GetComponent<UILabel>().text = names[i];
                go.name = i.ToString();
                go.transform.localPosition = new Vector3(0, index * m_OffsetY, 0);
                UIEventListener.Get(go).onClick = OnClickSelect;
                go.SetActive(true);
                m_ListObj.Add(go);
            }
            m_SpriteBG.height += (int)((names.Count - 1) * m_OffsetY) + 10;
            gameObject.SetActive(false);
        }

        private void OnClickSelect(GameObject go)
        {
            m_Select.localPosition = go.transform.localPosition + new Vector3(0, 2f, 0);
            m_HornWnd.SetSendChannel(int.Parse(go.name));
            HideUI();
        }

        public void ShowUI(int nowSelect)
        {
            GameObject cell = m_ListObj.Find(go => go.name == nowSelect.ToString());
            if (cell != null)
                m_Select.localPosition = cell.transform.localPosition + new Vector3(0, 2f, 0);
            gameObject.SetActive(true);
        }

        public void HideUI()
        {
            gameObject.SetActive(false);
        }
    }
}
