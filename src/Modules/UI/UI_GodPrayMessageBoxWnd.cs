/*
 * Shows a confirm dialog whose title, text, currency rows and ok/cancel callbacks come from a
 * GodPrayMessageBoxExtend passed as the window's ExData. Ok and cancel each run their stored
 * callback, if there is one, and then close the window; the close button only closes it. The
 * currency rows are destroyed and rebuilt from the list on every show.
 */
using Common.Messenger;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// Payload filled in by the caller; it is read from UIWndData.ExData when ui_god_message_box is
    /// shown.
    /// </summary>
    public class GodPrayMessageBoxExtend
    {
        public string title = "";
        public string content = "";
        public List<GodPrayMoneyExtend> currencyList = new List<GodPrayMoneyExtend>();
        public Callback okCallback;
        public Callback cancelCallback;
    }

    public class UI_GodPrayMessageBoxWnd : UIWndBase
    {
        [SerializeField] private GameObject closeBtn;
        [SerializeField] private GameObject okBtn;
        [SerializeField] private GameObject cancelBtn;
        [SerializeField] private UILabel titleLbl;
        [SerializeField] private UILabel contentLbl;

        [SerializeField] private Transform moneyNode;
        [SerializeField] private UIGrid moneyGrid;
        [SerializeField] private GodPrayMoneyCtrl moneyPrefab;

        GodPrayMessageBoxExtend CurrExtend;
        /// <summary>
        /// Copied from CurrExtend in ShowInfo; the button handlers read these fields, not
        /// CurrExtend.
        /// </summary>
        Callback CurrOkCallback;
        Callback CurrCancelCallback;

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(okBtn).onClick = delegate(GameObject go)
                {
                    if (CurrOkCallback != null)
                        CurrOkCallback();
                    Close();
                };

            UIEventListener.Get(cancelBtn).onClick = delegate(GameObject go)
                {
                    if (CurrCancelCallback != null)
                        CurrCancelCallback();
                    Close();
                };

            UIEventListener.Get(closeBtn).onClick = delegate(GameObject go)
                {
                    Close();
                };
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_god_message_box;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // With no ExData, CurrExtend keeps the value from the previous show; ExData of another
            // type makes it null through the as cast, and ShowInfo then changes nothing.
            if (wndData != null && wndData.ExData != null)
                CurrExtend = wndData.ExData as GodPrayMessageBoxExtend;

            ShowInfo();
        }

        private void ShowInfo()
        {
            if (CurrExtend != null)
            {
                titleLbl.text = CurrExtend.title;
                contentLbl.text = CurrExtend.content;
                if (CurrExtend.currencyList != null)
                {
                    // Sets the horizontal start of the currency row to -110 for two or more
                    // entries and -55 for one or none, keeping the current y.
                    float x = CurrExtend.currencyList.Count > 1 ? -110 : -55;
                    this.moneyNode.transform.localPosition = new Vector3(x, this.moneyNode.transform.localPosition.y, 0);

                    List<GodPrayMoneyExtend> itemList = CurrExtend.currencyList;
                    NGUITools.DestroyChildren(moneyGrid.transform);
                    for (int i = 0, max = itemList.Count; i < max; i++)
                    {
                        GodPrayMoneyCtrl ctrl = NGUITools.AddChild(moneyGrid.gameObject, moneyPrefab.cachedGameObject).GetComponent<GodPrayMoneyCtrl>();
                        ctrl.Show(itemList[i]);
                    }

                    moneyGrid.Reposition();

                    // These assignments sit inside the currencyList check, so with a null list the
                    // callbacks from an earlier show stay in place.
                    CurrOkCallback = CurrExtend.okCallback;
                    CurrCancelCallback = CurrExtend.cancelCallback;
                }
            }
        }
    }
}
