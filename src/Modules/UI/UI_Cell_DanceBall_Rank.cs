using UnityEngine;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// A row of the dance ball ranking: its players' names; clicking it shows their model in the
    /// ranking window, and its background marks the row shown.
    /// </summary>
    public class UI_Cell_DanceBall_Rank : MonoBehaviour
    {
        [SerializeField] UILabel m_labelName;
        [SerializeField] GameObject m_objSelected;

        private RankItemData m_data;
        private UI_DanceBall_RankWnd m_wnd;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        /// <summary>
        /// Fills the cell with a row; with showSelected, a row already selected shows its model.
        /// </summary>
        public void InitInfo(RankItemData data, UI_DanceBall_RankWnd wnd, bool showSelected)
        {
            m_data = data;
            m_wnd = wnd;
            string names = "";
            for (int i = 0; i < data.rowInfo.m_listPlayersInfo.Count; i++)
            {
                names += (i > 0 ? " & " : "") + data.rowInfo.m_listPlayersInfo[i].m_Info.m_strName;
            }
            m_labelName.text = names;
            RefreshItemBG();
            if (showSelected && data.isSelected)
            {
                wnd.ShowModel(data.rowInfo);
            }
        }

        public void RefreshItemBG()
        {
            m_objSelected.SetActive(m_data != null && m_data.isSelected);
        }

        private void OnClickSelf(GameObject go)
        {
            if (m_data == null || m_data.isSelected)
            {
                return;
            }
            m_wnd.ShowModel(m_data.rowInfo);
        }
    }
}
