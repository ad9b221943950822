using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// A row of the ranking (or of the baby ranking): its players' names; clicking it shows their
    /// model in the window and marks it the row shown, and its background marks that row.
    /// </summary>
    public class RankItem : MonoBehaviour
    {
        [SerializeField] UILabel m_labelName;
        [SerializeField] GameObject m_objSelected;

        private RankItemData m_data;
        private UI_RankWnd m_wnd;
        private RankBabyItemData m_babyData;
        private UI_BabyRankWnd m_babyWnd;

        void Awake()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        /// <summary>
        /// Fills the cell with a row; with showSelected, a row already selected shows its model.
        /// </summary>
        public void InitInfo(RankItemData data, ERankType type, bool showSelected, UI_RankWnd wnd)
        {
            m_data = data;
            m_wnd = wnd;
            m_babyData = null;
            m_labelName.text = Names(data.rowInfo.m_listPlayersInfo.ConvertAll(p => p.m_Info));
            RefreshItemBG();
            if (showSelected && data.isSelected)
            {
                wnd.ShowModel(data.rowInfo);
            }
        }

        public void InitInfo(RankBabyItemData data, ERankType type, bool showSelected, UI_BabyRankWnd wnd)
        {
            m_babyData = data;
            m_babyWnd = wnd;
            m_data = null;
            m_labelName.text = Names(data.rowInfo.coupleList.ConvertAll(p => p.m_Info));
            RefreshItemBG();
            if (showSelected && data.isSelected)
            {
                wnd.ShowModel(data.rowInfo);
            }
        }

        public void RefreshItemBG()
        {
            m_objSelected.SetActive(m_data != null ? m_data.isSelected : m_babyData != null && m_babyData.isSelected);
        }

        private static string Names(System.Collections.Generic.List<BasePlayerInfo> players)
        {
            string names = "";
            for (int i = 0; i < players.Count; i++)
            {
                names += (i > 0 ? " & " : "") + players[i].m_strName;
            }
            return names;
        }

        private void OnClickSelf(GameObject go)
        {
            if (m_data != null && !m_data.isSelected)
            {
                m_wnd.ShowModel(m_data.rowInfo);
                Messenger<RankItemData, RankItem>.Broadcast("RefreshRankItemSelectState", m_data, this);
            }
            else if (m_babyData != null && !m_babyData.isSelected)
            {
                m_babyWnd.ShowModel(m_babyData.rowInfo);
                Messenger<RankBabyItemData, RankItem>.Broadcast("RefreshBabyRankItemSelectState", m_babyData, this);
            }
        }
    }
}
