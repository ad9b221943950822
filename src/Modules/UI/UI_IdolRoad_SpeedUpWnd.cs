/*
 * Shows the speed-up popup for a running timed event. On show it copies the event ID from the
 * window data into every `SpeedUpItem`, then plays the show animation. Clicking the mask plays the
 * hide animation and sets `Close` as the animation's `OnHide` callback.
 */
using Common;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    public class UI_IdolRoad_SpeedUpWnd : UIWndBase
    {
        [SerializeField] private BackAndForthWindow m_anim;
        [SerializeField] private GameObject Mask;
        [SerializeField] private SpeedUpItem[] ItemArray;
        [SerializeField] private UIGrid Grid;
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_idol_speedup;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(Mask).onClick = (go) =>
            {
                HideWnd();
            };
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                // `ExData` must be a boxed `uint`. When no data is passed, the items keep their
                // previous event ID.
                uint eventID = (uint)wndData.ExData;
                for (int i = 0; i < ItemArray.Length; i++)
                {
                    ItemArray[i].eventID = eventID;
                }
            }
            m_anim.Show();
        }
        public void HideWnd()
        {
            m_anim.Hide();
            // `Close` is set as the `OnHide` callback of `m_anim` rather than called here.
            m_anim.OnHide = Close;
        }
    }
}
