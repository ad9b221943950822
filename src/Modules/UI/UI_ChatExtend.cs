using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The friends panel beside the chat: a cell a friend, online friends first; a click on a
    /// friend's portrait opens the player board of that friend by the portrait.
    /// </summary>
    public class UI_ChatExtend : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_PrefabCell;
        [SerializeField]
        private UIGrid m_Grid;

        private List<UI_Cell_ChatExtendPlayer> m_Cells = new List<UI_Cell_ChatExtendPlayer>();

        void OnEnable()
        {
            List<FriendInfo> friends = new List<FriendInfo>(CSingleton<ClientFriend>.Singleton.ListFriend);
            friends.Sort((a, b) => b.IsOnline.CompareTo(a.IsOnline));
            for (int i = 0; i < friends.Count; i++)
            {
                if (i == m_Cells.Count)
                    m_Cells.Add(NGUITools.AddChild(m_Grid.gameObject, m_PrefabCell).GetComponent<UI_Cell_ChatExtendPlayer>());
                m_Cells[i].OnShow(friends[i], this);
            }
            for (int i = friends.Count; i < m_Cells.Count; i++)
                m_Cells[i].cachedGameObject.SetActive(false);
            m_Grid.Reposition();
        }

        public void CellClickOpenExtendPanel(FriendInfo info, Vector3 position)
        {
            UI_Chat_PlayerBoardWnd.CreateUI(info.RoleID, UIFlag.ui_chat, "");
        }
    }
}
