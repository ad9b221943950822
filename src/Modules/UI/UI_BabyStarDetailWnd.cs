/*
 * Shows a grid of star entries from the baby star config, each with open and end times, an icon
 * and a name, plus a server clock. OnShowWnd clones the template once per config row into the
 * grid. It then starts RefreshTime repeating every 0.3 s unless it is already running, and
 * OnHideWnd cancels it. The close button plays the hide animation and closes the window when it
 * finishes.
 */
using System;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_BabyStarDetailWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private Transform m_root;

        [SerializeField]
        private GameObject m_btnClose;

        [SerializeField]
        private BackAndForthWindow m_anim;

        [SerializeField]
        private GameObject m_objTemplate;

        [SerializeField]
        private UIGrid m_grid;

        [SerializeField]
        private UILabel m_labelTime;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_baby_star_detail;
            }
        }

        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_star_detail);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnClose).onClick = delegate(GameObject go)
            {
                Hide();
            };
        }

        private void ResetStarObj(GameObject obj, Item_t_baby_star config)
        {
            obj.SetActive(true);
            // Names the clone with a two-digit star ID; for example, star 3 becomes 03.
            obj.name = config.f_StarID.ToString("D2");
            obj.transform.parent = m_grid.transform;
            obj.transform.localScale = Vector3.one;

            // Child lookups use fixed names. Find returns null for a missing child, so the
            // GetComponent call would then throw NullReferenceException.
            var openTime = obj.transform.Find("_@Time1").GetComponent<UILabel>();
            var endTime = obj.transform.Find("_@Time2").GetComponent<UILabel>();
            var ico     = obj.transform.Find("Star").GetComponent<UISprite>();
            var name    = ico.transform.Find("_@Label").GetComponent<UILabel>();

            openTime.text = config.f_Time1_Show;
            endTime.text = config.f_Time2_Show;

            ico.spriteName = "constellation/" + config.f_StarID.ToString();
            name.text = config.f_StarName;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_root.localScale = new Vector3(0.1f, 0.1f);
            m_anim.Show();

            foreach (var item in Config_t_baby_star.Singleton.Array)
            {
                // Clones are made from m_objTemplate and moved into the grid by ResetStarObj,
                // which also activates them.
                var go = UnityEngine.Object.Instantiate(m_objTemplate);
                ResetStarObj(go, item);
            }
            m_grid.Reposition();
            // This guard stops a second repeating invoke if the window is shown again before
            // OnHideWnd cancels the first.
            if (!IsInvoking("RefreshTime"))
            {
                InvokeRepeating("RefreshTime", 0, 0.3f);
            }
        }

        private void RefreshTime()
        {
            // Uses server time, not device time. The D2 pattern pads each field, so 9:05:07 shows
            // as 09:05:07.
            DateTime tm = CSingleton<ClientPlayer>.Singleton.CurDtServerTime;
            var str = Localization.Get("当前时间   {0:D2}:{1:D2}:{2:D2}");
            m_labelTime.text = string.Format(str, tm.Hour, tm.Minute, tm.Second);
        }

        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = Close;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            this.CancelInvoke("RefreshTime");
        }
    }
}
