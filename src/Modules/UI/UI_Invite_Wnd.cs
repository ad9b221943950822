using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The paid scene's invite window (ui_travel_world/ui_world_invite): the online friends, each
    /// in a UI_TravelWorld_Friend row, and the invite tickets the player holds; an invite uses one.
    /// </summary>
    public class UI_Invite_Wnd : UIWndBase
    {
        [SerializeField] private GameObject btnClose;
        [SerializeField] private UIGrid gridFriend;
        [SerializeField] private GameObject prefabFriend;
        [SerializeField] private UILabel lblTicketCount;

        private static readonly Color RowColor0 = Color.white;
        private static readonly Color RowColor1 = new Color(0.9f, 0.9f, 0.9f);
        private List<UI_TravelWorld_Friend> m_Rows = new List<UI_TravelWorld_Friend>();

        /// <summary>The window while it is loaded; its rows ask it for the tickets.</summary>
        public static UI_Invite_Wnd Singleton { get; private set; }

        /// <summary>The current scene's tickets (t_scene_pay's f_AdmissionTickets) in the bag.</summary>
        public uint InviteTicketCount
        {
            get
            {
                Item_t_scene_pay scene;
                if (!Config_t_scene_pay.Singleton.ConfigDict.TryGetValue(Config_t_scene_pay.Singleton.CurSceneID, out scene))
                {
                    return 0;
                }
                uint count = 0;
                foreach (GameHelper.RewardItem ticket in scene.f_AdmissionTickets.ParseRewards())
                {
                    count += CSingleton<ClientItem>.Singleton.GetItemAllCount(ticket.ItemID);
                }
                return count;
            }
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_world_invite;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            Singleton = this;
            UIEventListener.Get(btnClose).onClick = OnClickClose;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Common.Messenger.Messenger.AddListener("Str_TW_InviteUser", RefreshTicketCount);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Common.Messenger.Messenger.RemoveListener("Str_TW_InviteUser", RefreshTicketCount);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            List<FriendInfo> friends = CSingleton<ClientFriend>.Singleton.ListFriend.FindAll(f => f.IsOnline);
            for (int i = 0; i < friends.Count; i++)
            {
                if (i == m_Rows.Count)
                {
                    m_Rows.Add(gridFriend.gameObject.AddChild(prefabFriend).GetComponent<UI_TravelWorld_Friend>());
                }
                m_Rows[i].gameObject.SetActive(true);
                m_Rows[i].ShowUI(friends[i], i % 2 == 0 ? RowColor0 : RowColor1);
            }
            for (int i = friends.Count; i < m_Rows.Count; i++)
            {
                m_Rows[i].ClearIcon();
                m_Rows[i].gameObject.SetActive(false);
            }
            gridFriend.Reposition();
            RefreshTicketCount();
        }

        private void RefreshTicketCount()
        {
            lblTicketCount.text = InviteTicketCount.ToString();
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }
    }
}
