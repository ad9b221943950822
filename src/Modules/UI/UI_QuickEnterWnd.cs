/*
 * Shows a popup grid of quick-entry buttons, one UI_RoomItemHandle per HandleType, and keeps
 * little red points on those entries up to date. The buttons are instantiated on the first show
 * and reused afterwards. Each show hides them all, reactivates those listed by
 * ClientRoom.GetRoomQuickEnterList, and can offset the panel by a Vector3 passed as extra data.
 * While the window is shown, it listens to item, task, wishing well, friend, mail and dance group
 * events and refreshes the red point of the matching entry, keyed by that entry's hash code
 * string. OnHideWnd unsubscribes and drops those keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using UIAnimation.Actions;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_QuickEnterWnd : UIWndBase, ILittleRedPointable
    {
        [SerializeField]
        private UIGrid itemGrid;
        [SerializeField]
        private UISprite arrowConer;
        [SerializeField]
        private Transform root;
        [SerializeField]
        private UIWidget bigBg;
        [SerializeField]
        private ActionRunner openRunner;
        [SerializeField]
        private GameObject prefabItem;
        private Vector3 panelPos = Vector3.zero;
        /// <summary>
        /// Root position captured at Awake. Each show offsets from it, so offsets do not accumulate
        /// across shows.
        /// </summary>
        private Vector3 originPos;
        /// <summary>
        /// Filled in enum order starting at WishingWell, so entry i holds the type whose byte value
        /// is WishingWell's value plus i. ShowInfo indexes by value minus one, which matches when
        /// WishingWell has value 1.
        /// </summary>
        private List<UI_RoomItemHandle> listQuickEnter = new List<UI_RoomItemHandle>();

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_quick_enter;
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // A click on the large background closes the window, subject to the animation check in
            // OnClickBg.
            UIEventListener.Get(bigBg.cachedGameObject).onClick = OnClickBg;

            originPos = root.localPosition;
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (null != wndData.ExData)
            {
                // ExData must hold a boxed Vector3, or the unboxing cast throws. For example, an
                // offset of (0, 50, 0) places the root 50 units above its Awake position.
                root.localPosition = originPos + (Vector3)wndData.ExData;
            }
            // Entries are created only while the list is empty, so later shows reuse the same
            // objects.
            if (listQuickEnter.Count == 0)
            {
                // Covers every type from WishingWell up to byte value 13. A type with value 14 or
                // higher gets no entry.
                for (HandleType type = HandleType.WishingWell; (byte)type < 14; type++)
                {
                    GameObject item = GameObject.Instantiate(prefabItem);
                    itemGrid.AddChild(item.transform);
                    item.name = type.ToString();
                    item.transform.localScale = Vector3.one;
                    UI_RoomItemHandle handle = item.GetComponent<UI_RoomItemHandle>();
                    handle.InitInfo(type);
                    listQuickEnter.Add(handle);
                }
            }
            // Hides every entry so that only the types in the current room list reappear in
            // ShowInfo.
            for (int i = 0; i < listQuickEnter.Count; i++)
            {
                listQuickEnter[i].cachedGameObject.SetActive(false);
            }
            ShowInfo();
            // These handlers are added on every show and removed in OnHideWnd. Showing again
            // without hiding in between would add them twice.
            CSingleton<ClientItem>.Singleton.NewGetEvent += OnBagGet;
            CSingleton<ClientTask>.Singleton.TaskChangeEvent += OnTaskChange;
            CSingleton<ClientWishingWell>.Singleton.WishingWellEvent += OnWishingWellChange;
            CSingleton<ClientFriend>.Singleton.FriendEvent += OnSocietyChange;
            CSingleton<ClientMail>.Singleton.MailEvent += OnSocietyChange;
            CSingleton<ClientDanceRegiment>.Singleton.DanceRegimentEvent += OnDanceGuild;
        }

        public override void OnReadShow()
        {
            // Stopping first makes the open animation start again from its beginning on each show.
            openRunner.Stop();
            openRunner.Run();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            CSingleton<ClientItem>.Singleton.NewGetEvent -= OnBagGet;
            CSingleton<ClientTask>.Singleton.TaskChangeEvent -= OnTaskChange;
            CSingleton<ClientWishingWell>.Singleton.WishingWellEvent -= OnWishingWellChange;
            CSingleton<ClientMail>.Singleton.MailEvent -= OnSocietyChange;
            CSingleton<ClientFriend>.Singleton.FriendEvent -= OnSocietyChange;
            CSingleton<ClientDanceRegiment>.Singleton.DanceRegimentEvent -= OnDanceGuild;
            RemoveRedPointHash();
        }
        /// <summary>
        /// Red points are registered under each entry's hash code string, so the same key is
        /// rebuilt here to remove them.
        /// </summary>
        void RemoveRedPointHash()
        {
            for (int i = 0; i < listQuickEnter.Count; i++)
            {
                LittleRedPointManager.Singleton.RemoveEventDrive(listQuickEnter[i].GetHashCode().ToString());
            }
        }
        void ShowInfo()
        {
            List<HandleType> list = CSingleton<ClientRoom>.Singleton.GetRoomQuickEnterList();
            for (int i = 0, l = list.Count; i < l; i++)
            {
                // A type with byte value 3 shows entry 2. A listed type with value 0, or above the
                // number of built entries, would index outside the list and throw.
                listQuickEnter[(byte)list[i] - 1].cachedGameObject.SetActive(true);
            }
        }

        private void OnClickBg(GameObject go)
        {
            // Clicks are ignored while the open animation is still running, so the window cannot
            // close mid-animation.
            if (openRunner.Status == ActionRunner.RunnerStatus.IDLE)
            {
                UIManager.HideUIWnd(UIID);
            }
        }

        private void OnEnable()
        {
            // Lays the grid children out again whenever the window object is enabled.
            itemGrid.Reposition();
        }
        void OnBagGet(bool add)
        {
            // The event's argument is replaced by the result of isJustGetItemEmpty, so whatever
            // the sender passed has no effect on the bag red point.
            add = CSingleton<ClientItem>.Singleton.isJustGetItemEmpty();
            foreach (var item in listQuickEnter)
            {
                if (item.CurrentHandleType == HandleType.Bag)
                {
                    LittleRedPointManager.Singleton.Show(item.GetHashCode().ToString(), add);
                }
            }

        }
        void OnTaskChange(bool add = false)
        {
            // Always recomputes the mission state, whatever argument was passed.
            add = LittleRedPointHelper.ShowRedPoint_Mission();
            foreach (var item in listQuickEnter)
            {
                if (item.CurrentHandleType == HandleType.Mission)
                {
                    LittleRedPointManager.Singleton.Show(item.GetHashCode().ToString(), add);
                }
            }
        }

        void OnWishingWellChange(bool add = false)
        {
            // A true argument shows the red point directly. A false one falls back to the helper's
            // own check, so false hides the point only if that check also returns false.
            if (!add)
            {
                add = LittleRedPointHelper.ShowRedPoint_WishingWell();
            }
            foreach (var item in listQuickEnter)
            {
                if (item.CurrentHandleType == HandleType.WishingWell)
                {
                    LittleRedPointManager.Singleton.Show(item.GetHashCode().ToString(), add);
                }
            }
        }

        /// <summary>
        /// Friend events and mail events both land here and drive the single Friend entry.
        /// </summary>
        void OnSocietyChange(bool add = false)
        {
            if (!add)
            {
                add = LittleRedPointHelper.ShowRedPoint_Social();
            }
            foreach (var item in listQuickEnter)
            {
                if (item.CurrentHandleType == HandleType.Friend)
                {
                    LittleRedPointManager.Singleton.Show(item.GetHashCode().ToString(), add);
                }
            }
        }

        void OnDanceGuild(bool add = false)
        {
            if (!add)
            {
                add = LittleRedPointHelper.ShowRedPoint_DanceGroup();
            }
            foreach (var item in listQuickEnter)
            {
                if (item.CurrentHandleType == HandleType.Group)
                {
                    LittleRedPointManager.Singleton.Show(item.GetHashCode().ToString(), add);
                }
            }
        }

        /// <summary>
        /// As an iterator, this runs nothing until the caller enumerates it. Each handler call
        /// after a yield runs only when the caller asks for the next element.
        /// </summary>
        IEnumerable<LittleRedPoint> ILittleRedPointable.GetLittleRedPoint()
        {
            var pos = new Vector3(15, 15);

            var roomItemConfig = CSingleton<ClientRoom>.Singleton.GetRoomQuickEnterList();
            for (int i = 0; i < listQuickEnter.Count; i++)
            {
                var item = listQuickEnter[i];
                // Entries outside the room list get no red point, matching the entries ShowInfo
                // leaves hidden.
                if (roomItemConfig.Contains(item.CurrentHandleType))
                {
                    var widget = item.GetComponent<UIWidget>();
                    System.Func<bool> condition = null;
                    // Declared per entry, so the key-driven cases below yield with funcKey None.
                    eFuncOpenKey funcKey = eFuncOpenKey.None;
                    switch (item.CurrentHandleType)
                    {
                        case HandleType.Challenge:
                            funcKey = eFuncOpenKey.Arena;
                            condition = LittleRedPointHelper.ShowRedPoint_Challenge;
                            break;
                        case HandleType.Friend:
                            {
                                // Key-driven red point: it is registered under the entry's hash
                                // code string, and the handler that follows pushes the current
                                // state through LittleRedPointManager.Show under that same key.
                                yield return new LittleRedPoint(funcKey, widget, pos, listQuickEnter[i].GetHashCode().ToString());
                                OnSocietyChange();
                            }
                            break;
                        case HandleType.Sprite:
                            funcKey = eFuncOpenKey.Spirit;
                            condition = LittleRedPointHelper.ShowRedPoint_Spirit;
                            break;
                        case HandleType.Group:
                            {
                                yield return new LittleRedPoint(funcKey, widget, pos, listQuickEnter[i].GetHashCode().ToString());
                                OnDanceGuild();

                            }
                            break;
                        case HandleType.Mission:
                            {
                                yield return new LittleRedPoint(funcKey, widget, pos, listQuickEnter[i].GetHashCode().ToString());
                                OnTaskChange();
                            }
                            break;
                        case HandleType.Bag:
                            {
                                yield return new LittleRedPoint(funcKey, widget, pos, listQuickEnter[i].GetHashCode().ToString());
                                // Passes true, but OnBagGet replaces the argument with its own
                                // check.
                                OnBagGet(true);
                            }
                            break;
                        case HandleType.Honor:
                            funcKey = eFuncOpenKey.Honor;
                            condition = LittleRedPointHelper.ShowRedPoint_Honor;
                            break;
                        case HandleType.StarLight:
                            funcKey = eFuncOpenKey.StarlightThreatre;
                            condition = LittleRedPointHelper.ShowRedPoint_StarlightTheatre;
                            break;
                        case HandleType.WishingWell:
                            {
                                yield return new LittleRedPoint(funcKey, widget, pos, listQuickEnter[i].GetHashCode().ToString());
                                OnWishingWellChange();
                            }
                            break;
                    }
                    // Only the Challenge, Sprite, Honor and StarLight cases set a condition and
                    // reach this yield. Key-driven cases and types not in the switch yield nothing
                    // here.
                    if (condition != null)
                    {
                        yield return new LittleRedPoint(funcKey, widget, pos, condition);
                    }
                    condition = null;
                }
            }
        }

    }
}
