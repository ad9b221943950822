/*
 * Friend picker window. Create packs the button text, confirm callback, selection mode and an
 * optional friend list into a Content object, and OnShowWnd reads that object back from the window
 * data. Rows are pooled by m_wrap. OnInitItem binds each pooled row to a friend through
 * m_dicFriends, and every bind or click repaints the On/Off selection flags of all pooled rows
 * from m_selectedFriends. The confirm button passes the selection to the caller's callback, and
 * the close button plays the hide animation before closing.
 */
namespace Modules.UI
{
    using System;
    using System.Collections.Generic;
    using ClientData;
    using Common;
    using UnityEngine;
    using UnityGMClient.Network.Utility;

    public class UI_SelectFriendWnd : UI_AutoSortDepthWnd
    {
        [SerializeField] private BackAndForthWindow m_anim = null;
        [SerializeField] private Transform m_root = null;
        [SerializeField] private GameObject m_btnClose = null;
        [SerializeField] private GameObject m_objFriend = null;
        [SerializeField] private UILabel m_labelButton = null;
        [SerializeField] private UIWrapContentHelper m_wrap = null;

        /// <summary>
        /// Pooled row objects, created once by m_wrap.PrepareCell. Their count is the pool size,
        /// not the number of friends.
        /// </summary>
        private List<GameObject> m_objFriends = null;
        /// <summary>
        /// Maps each pooled row to the friend it currently shows. When a row is recycled for
        /// another index, its entry is overwritten.
        /// </summary>
        private Dictionary<GameObject, FriendInfo> m_dicFriends = new Dictionary<GameObject, FriendInfo>();
        private Dictionary<uint, Texture2D> m_dicTextures = new Dictionary<uint, Texture2D>();

        private Content m_content = null;
        /// <summary>
        /// The current selection. This same list object is handed to OnConfirm.
        /// </summary>
        private List<FriendInfo> m_selectedFriends = new List<FriendInfo>();
        private List<UI_CellFriendInfo> m_FriendInfo = new List<UI_CellFriendInfo>();

        /// <summary>
        /// Falls back to ClientFriend's full list when the caller gave none. It reads m_content, so
        /// it is usable only after OnShowWnd has set it.
        /// </summary>
        private List<FriendInfo> Friends => m_content.Friends ?? CSingleton<ClientFriend>.Singleton.ListFriend;

        protected override UIFlag UIFlag => UIFlag.ui_select_friend;

        public static void Create(string buttonText, Action<List<FriendInfo>> onConfirm, bool canSelectMulti, List<FriendInfo> friends = null)
        {
            var content = new Content
            {
                Friends = friends,
                ButtonText = buttonText,
                OnConfirm = onConfirm,
                CanSelectMulti = canSelectMulti
            };
            UIManager.ShowUISync(UIFlag.ui_travel_world, UIFlag.ui_select_friend, UIFlag.none, false, content, UIFlag.none);
        }

        protected override void Awake()
        {
            base.Awake();
            m_root.localScale = new Vector3(0.1f, 0.1f, 1);
            UIEventListener.Get(m_btnClose).onClick = OnClickClose;
            var btnCreate = m_labelButton.transform.parent.gameObject;
            UIEventListener.Get(btnCreate).onClick = OnClickButton;
            m_wrap.onInitItem = OnInitItem;
        }

        private void OnInitItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // wrapIndex picks the pooled row, and minIndex is used as the friend index. With 3
            // friends and a pool of 5, rows asked for indexes 3 and 4 are hidden.
            var obj = m_objFriends[wrapIndex];
            var friends = Friends;
            var active = minIndex < friends.Count;
            obj.SetActive(active);
            if (active)
            {
                var friend = friends[minIndex];
                m_dicFriends[obj] = friend;
                UpdateFriendObj(obj);
            }
        }

        private void OnClickButton(GameObject go)
        {
            // An empty selection is rejected with a tip. After a confirm the window stays open;
            // closing is left to the callback or the close button.
            if (m_selectedFriends.Count < 1)
            {
                // tips
                UIMessageMgr.ShowMessageTips(Localization.Get("未选择任何好友"));
                return;
            }

            m_content.OnConfirm(m_selectedFriends);
        }

        public void AnimHide()
        {
            m_anim.Hide();
            // Close is handed to the animation's OnHide callback instead of being called here.
            m_anim.OnHide = Close;
        }

        private void OnClickClose(GameObject go)
        {
            AnimHide();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // ExData must be the Content object built by Create; any other type makes this cast
            // throw.
            m_content = (Content)wndData.ExData;
            base.OnShowWnd(wndData);
            m_anim.Show();
            m_labelButton.text = m_content.ButtonText;

            var friends = Friends;
            m_selectedFriends.Clear();
            // In single-select mode the first friend is preselected, so confirming works without a
            // click. Multi-select starts with nothing selected.
            if (friends.Count > 0 && !m_content.CanSelectMulti)
            {
                m_selectedFriends.Add(friends[0]);
            }

            //prepare wrap
            if (!m_wrap.WasInitPrefab)
            {
                // The pool is built only on the first show, and later shows reuse the same row
                // objects.
                m_objFriends = m_wrap.PrepareCell(m_objFriend);
            }
            // The item range is the friend count rather than the pool size, so scrolling can reach
            // every friend.
            m_wrap.SetItemRange(friends.Count);
            m_wrap.ResetPanelAndClildPos();
        }

        private void UpdateFriendObj(GameObject obj)
        {
            var friend = m_dicFriends[obj];
            var component = obj.GetComponent<UI_CellFriendInfo>();
            component.Show(friend);
            // A component is added on every bind, so the list can hold the same pooled row several
            // times. OnHideWnd clears the icon of each entry.
            m_FriendInfo.Add(component);

            // All rows are repainted, not just this one, because a recycled row may now show a
            // friend with a different selection state.
            SetAllFriendSelection();

            UIEventListener.Get(obj).onClick = OnClickFriend;
        }

        private void OnClickFriend(GameObject obj)
        {
            var friend = m_dicFriends[obj];

            if (m_content.CanSelectMulti)
            {
                // Multi-select toggles the clicked friend in or out. Single-select replaces the
                // whole selection with the clicked friend.
                if (m_selectedFriends.Contains(friend))
                {
                    m_selectedFriends.Remove(friend);
                }
                else
                {
                    m_selectedFriends.Add(friend);
                }
            }
            else
            {
                m_selectedFriends.Clear();
                m_selectedFriends.Add(friend);
            }

            SetAllFriendSelection();
        }

        private void SetAllFriendSelection()
        {
            // Walks the pool rather than Friends and skips rows that were never bound. Each row
            // needs a SelectedFlag child holding On and Off children, otherwise Find returns null
            // and the next lookup throws.
            for (var i = 0; i < m_objFriends.Count; i++)
            {
                var obj = m_objFriends[i];
                FriendInfo friend;
                if (m_dicFriends.TryGetValue(obj, out friend))
                {
                    var isSelected = m_selectedFriends.Contains(friend);
                    var goHeadCover = obj.transform.Find("SelectedFlag");
                    var on = goHeadCover.Find("On").gameObject;
                    var off = goHeadCover.Find("Off").gameObject;

                    on.SetActive(isSelected);
                    off.SetActive(!isSelected);
                }
            }
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The cache is set to null after clearing, so the null check stops a later hide from
            // touching it.
            if (m_dicTextures != null)
            {
                m_dicTextures.Clear();
                m_dicTextures = null;
            }

            for (var i = 0; i < m_FriendInfo.Count; i++)
            {
                m_FriendInfo[i].ClearTxIcon();
            }
        }

        public class Content
        {
            public List<FriendInfo> Friends; // if null, use all friends
            public string ButtonText;
            public Action<List<FriendInfo>> OnConfirm;
            public bool CanSelectMulti;
        }
    }
}
