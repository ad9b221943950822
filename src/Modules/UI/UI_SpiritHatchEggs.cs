/*
 * Shows the open spirit hatch pools as horizontal pages, one grid cell per pool plus one trailing
 * cell loaded with no config. The grid cell size is set to the scroll panel's window size, so each
 * pool fills exactly one page. Arrow clicks start a coroutine that scrolls one page width with
 * UICenterOnChild switched off, and dragging stops that coroutine. A half-second timer in Update
 * shows or hides the arrows from the current scroll position. Hatch results come in through the
 * "OnSpiritHatchRes" message: success refreshes the coin and activity data and opens the hatch
 * feedback view, and failure shows a localized message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;
using ClientData;

namespace Modules.UI
{
    public sealed class UI_SpiritHatchEggs : UIWndBase
    {
        /// <summary>
        /// Tolerance at both scroll ends. A position within this many units of the first or last
        /// page counts as being at that end.
        /// </summary>
        private int offset = 80;
        [SerializeField] private GameObject btnClose;
        [SerializeField] private UITextureEx bgTexture;
        [SerializeField] private UI_Cell_SpiritHatchPool cell;
        [SerializeField] private UIScrollView m_ScrollView;
        [SerializeField] private UIGrid m_Grid;
        [SerializeField] private BoxCollider m_Container;
        [SerializeField] private GameObject arrow_Left;
        [SerializeField] private GameObject arrow_Right;
        static int nearIndex = 1;
        /// <summary>
        /// Server time captured once in InitWndOnAwake. Pool open windows are checked against this
        /// fixed value, not the live clock.
        /// </summary>
        private DateTime currentTime;
        /// <summary>
        /// The running page-scroll coroutine, kept so StopMoving can stop it.
        /// </summary>
        private IEnumerator move;
        /// <summary>
        /// Number of open pools plus one for the trailing cell. The arrow limits are computed from
        /// it.
        /// </summary>
        private int totalPoolCount;
        public const string PurpleArrow = "arrow_Purple";
        public const string BlueArrow = "arrow_Blue";
        private Quaternion targetQa;
        private bool isShowEmptyMash;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_hatch_eggs;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(arrow_Left).onClick = OnClickArrow;
            UIEventListener.Get(arrow_Right).onClick = OnClickArrow;
            UIEventListener.Get(m_Container.gameObject).onDrag = OnDragPool;

            // Must be set before InitWndOnStart calls LoadHatchPool, which filters pools against
            // this time.
            currentTime = CSingleton<ClientData.ClientPlayer>.Singleton.CurDtServerTime;

            //Deal with notch ui
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right, new List<string>()
            {
                "CurrencyRoot/Sprite_TopCurrencyBG",
            });
            SafeArea.AddComponent(transform.Find("Panel_17/ArrowLeft"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("Panel_17/ArrowRight"), ESafeArea.Right);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Must stay paired with RemoveMessage, using the same message names and handlers, so
            // listeners do not pile up across show cycles.
            Messenger<uint, List<ushort>>.AddListener("OnSpiritHatchRes", OnHatchRes);
            Messenger.AddListener("ItemRewardWndClose", OnRewardWndClose);

        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint, List<ushort>>.RemoveListener("OnSpiritHatchRes", OnHatchRes);
            Messenger.RemoveListener("ItemRewardWndClose", OnRewardWndClose);
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            Debug.Log("window" + m_ScrollView.panel.GetWindowSize().ToString());
            LoadHatchPool();
            // One cell per page. MoveNext and MoveForward step by this same window width.
            m_Grid.cellWidth = m_ScrollView.panel.GetWindowSize().x;
            m_Grid.cellHeight = m_ScrollView.panel.GetWindowSize().y;
            // The drag collider is 240 units narrower than the panel and as tall as it.
            m_Container.size = new Vector2(m_ScrollView.panel.GetWindowSize().x - 240, m_ScrollView.panel.GetWindowSize().y);

        }

        float timer = 0;
        float tempTime;
        private void Update()
        {
            // Throttles CheckArrowState to about every 0.5 seconds instead of every frame.
            timer += Time.deltaTime;
            if (timer < 0.5F)
            {
                return;
            }
            CheckArrowState();
            timer = 0;
        }

        private void LoadHatchPool()
        {
            // Keeps pools with type 1 and IsOpen 1 whose start is at or before currentTime and
            // whose end is at or after it. The pool marked as default theme is sorted first, since
            // true orders after false and descending order reverses that. This is a deferred
            // query, so each ToList below runs the filter and date parsing again.
            var openPools = Config_t_spirit_hatch_constant.Singleton.Array.Where(s => s.f_PoolType == 1 && s.f_IsOpen == 1 && ConvertStringToDateTime(s.f_HatchStartTime) <= currentTime && ConvertStringToDateTime(s.f_HatchEndTime) >= currentTime).OrderByDescending(s => s.f_DefaultTheme == 1);
            totalPoolCount = openPools.ToList().Count + 1;

            // With 2 open pools this builds 3 cells: pools 0 and 1 loaded from config, then a cell
            // loaded with no argument. With no open pools it builds a single no-argument cell.
            for (int i = 0; i < openPools.ToList().Count() + 1; i++)
            {
                GameObject go = NGUITools.AddChild(m_Grid.gameObject, cell.gameObject);
                go.SetActive(true);

                UI_Cell_SpiritHatchPool poolItem = go.GetComponent<UI_Cell_SpiritHatchPool>();
                if (i != openPools.ToList().Count && openPools.ToList().Count != 0)
                {
                    poolItem.Load(openPools.ToList()[i]);
                    continue;
                }
                poolItem.Load();
            }

            m_Grid.Reposition();
            m_Grid.repositionNow = true;
        }

        private DateTime ConvertStringToDateTime(string str)
        {
            // An empty time string returns a fixed early date instead of being parsed, which
            // Convert.ToDateTime would reject.
            if (str == "")
            {
                return Convert.ToDateTime("1921-09-06 00:00:00");
            }
            return System.Convert.ToDateTime(str); ;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The texture is cleared in OnHideWnd and set again here.
            bgTexture.SetMainTexture("UI_BG/", "bg_hatch_eggs");
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Drops the background reference while hidden. OnShowWnd sets it again on the next
            // show.
            bgTexture.mainTexture = null;
            if (isShowEmptyMash)
            {
                UIMessageMgr.ShowMsgEmptyMask(false);
            }
        }

        private void OnClickArrow(GameObject go)
        {
            // Ignores Left on the first page and Right on the last. Example: window width 1000
            // with 3 cells gives a right limit of -2000 + 80 = -1920, so Right is ignored at x ≤
            // -1920, and Left is ignored at x ≥ -80.
            if (((m_ScrollView.gameObject.transform.localPosition.x >= 0-offset) && go == arrow_Left) || ((m_ScrollView.gameObject.transform.localPosition.x <= -m_ScrollView.panel.GetWindowSize().x*(totalPoolCount-1)+ offset) && go == arrow_Right))
            {
                return;
            }

            Debug.Log("balabala");
            // The clicked arrow's collider stays off until its coroutine finishes or StopMoving
            // runs, so repeated clicks cannot start overlapping scrolls.
            go.GetComponent<BoxCollider>().enabled = false;

            if (go == arrow_Left)
            {
                move = MoveForward();
                StartCoroutine(move);
                return;
            }
            move = MoveNext();
            StartCoroutine(move);
        }

        /// <summary>
        /// A drag stops any page scroll in progress and gives control back to the user and
        /// centering.
        /// </summary>
        private void OnDragPool(GameObject go, Vector2 vector)
        {
            StopMoving();
        }

        private void OnClickPool(GameObject go)
        {
            StopMoving();
        }

        /// <summary>
        /// Re-enables centering and both arrows because the stopped coroutine never reaches its own
        /// re-enable lines.
        /// </summary>
        private void StopMoving()
        {
            if (move == null)
            {
                return;
            }
            StopCoroutine(move);
            m_Grid.GetComponent<UICenterOnChild>().enabled = true;
            arrow_Right.GetComponent<BoxCollider>().enabled = true;
            arrow_Left.GetComponent<BoxCollider>().enabled = true;
        }

        private IEnumerator MoveNext()
        {
            // Target is one window width further along. Centering is turned off so it cannot pull
            // the panel back to the current child during the scroll. It is turned on again at the
            // end to snap to the nearest page.
            float expectedOffset = m_ScrollView.gameObject.transform.localPosition.x - m_ScrollView.panel.GetWindowSize().x;
            m_Grid.GetComponent<UICenterOnChild>().enabled = false;
            while (m_ScrollView.gameObject.transform.localPosition.x > expectedOffset)
            {
                m_ScrollView.Scroll(27.2f * Time.deltaTime);
                yield return null;
            }
            m_Grid.GetComponent<UICenterOnChild>().enabled = true;
            // Re-enables only the right arrow, the one OnClickArrow disabled for this direction.
            arrow_Right.GetComponent<BoxCollider>().enabled = true;
        }

        private IEnumerator MoveForward()
        {
            // Mirror of MoveNext: the target is one window width back, scrolled with a negative
            // delta, and only the left arrow is re-enabled afterwards.
            float expectedOffset = m_ScrollView.gameObject.transform.localPosition.x + m_ScrollView.panel.GetWindowSize().x;
            m_Grid.GetComponent<UICenterOnChild>().enabled = false;
            while (m_ScrollView.gameObject.transform.localPosition.x < expectedOffset)
            {
                Debug.Log(m_ScrollView.gameObject.transform.localPosition.ToString() + "   " + expectedOffset.ToString());
                m_ScrollView.Scroll(-27.2f * Time.deltaTime);
                yield return null;
            }
            m_Grid.GetComponent<UICenterOnChild>().enabled = true;
            arrow_Left.GetComponent<BoxCollider>().enabled = true;
        }

        private void CheckArrowState()
        {
            // A single cell means no open pools, so both arrows hide. Otherwise the same end
            // limits as OnClickArrow decide which arrow shows.
            if (totalPoolCount == 1)
            {
                arrow_Left.gameObject.SetActive(false);
                arrow_Right.gameObject.SetActive(false);
                return;
            }
            if (m_ScrollView.gameObject.transform.localPosition.x >= 0-offset)
            {
                arrow_Left.gameObject.SetActive(false);
                arrow_Right.gameObject.SetActive(true);
                return;
            }
            if (m_ScrollView.gameObject.transform.localPosition.x <= -m_ScrollView.panel.GetWindowSize().x * (totalPoolCount - 1) + offset)
            {
                arrow_Left.gameObject.SetActive(true);
                arrow_Right.gameObject.SetActive(false);
                return;
            }
            arrow_Left.gameObject.SetActive(true);
            arrow_Right.gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides this window, then reopens the window it was opened from, for the spirit, growth
        /// guide and newflash windows. A world or other previous window reopens nothing.
        /// </summary>
        private void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);

            if (PreUIID == UIFlag.ui_spirit)
            {
                UIManager.ShowUISync(UIFlag.ui_spirit);
                return;
            }

            if (PreUIID == UIFlag.ui_world)
            { return; }

            if (PreUIID == UIFlag.ui_guide_growth)
            {
                UIManager.ShowUISync(UIFlag.ui_guide_growth);
                return;
            }

            if (PreUIID == UIFlag.ui_newflash)
            { 
                UIManager.ShowUISync(UIFlag.ui_newflash);
                return;
            }

        }

        private void OnRewardWndClose()
        {
        }

        /// <summary>
        /// Total count held of the item that the consume config assigns to the SpriteHatchCoin
        /// type.
        /// </summary>
        private uint mySpriteHatchCoin
        {
            get => CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SpriteHatchCoin));
        }

        /// <summary>
        /// resType 0 means success. Any other value is used directly as a localization key for the
        /// error text.
        /// </summary>
        private void OnHatchRes(uint resType, List<ushort> listRewards)
        {
            if (resType == 0)
            {
                Messenger.Broadcast("OnRefreshSpriteHatchCoin");
                CSingleton<ClientActivity>.Singleton.RefreshActivityHatchPoolInfo();
                UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_showhatchfeedback, UIFlag.none, false, listRewards);
                return;
            }
            UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(resType.ToString()));
            return;
        }
    }
}
