/*
 * Scrolling marquee that plays admin chat messages one after another. "OnMargueeInfo" expands the
 * background tween if nothing is showing. When the expansion ends, OnDisplayFinished fetches the
 * next message from ClientChat and scrolls it with the action runner. Each finished scroll calls
 * OnDisplayFinished again, so messages keep playing until none is left, and then the background
 * collapses and the root is hidden. isDisplaying guards the cycle, and alpha changes only hide the
 * panel without stopping it.
 */
using Common.Messenger;
using UnityEngine;
using UIAnimation.Actions;
using UIAnimation.Tween;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 新跑马灯面板
    /// </summary>
    public class UI_MarqueeWnd : MonoBehaviour
    {
        [SerializeField]
        private float oneSecondMovePixel = 100.0f;

        [SerializeField]
        private GameObject root;
        [SerializeField]
        private UILabel lblContent;
        [SerializeField]
        private UIPanel panel;
        [SerializeField]
        private TweenHeight thSpBG;
        [SerializeField]
        private ActionRunner aRunner;
        [SerializeField]
        private TweenTransformMoveTo tweenMoveTo;

        /// <summary>
        /// Visible width of the scroll panel, read once in Start and used as the extra distance
        /// each message travels.
        /// </summary>
        private float panelWidth;
        private bool isDisplaying;
        private UIPanel rootPanel;

        private void Awake()
        {
            Messenger.AddListener("OnMargueeInfo", OnMarqueeInfo);
            Messenger<bool>.AddListener("IsOpenMarqueeUI", OnChangeMarqueeUIActive);
            Messenger.AddListener("CleanMarqueeUI", OnCleanMarqueeUI);
        }

        private void OnDestroy()
        {
            Messenger.RemoveListener("OnMargueeInfo", OnMarqueeInfo);
            Messenger<bool>.RemoveListener("IsOpenMarqueeUI", OnChangeMarqueeUIActive);
            Messenger.RemoveListener("CleanMarqueeUI", OnCleanMarqueeUI);
        }

        private void Start()
        {
            rootPanel = root.GetComponent<UIPanel>();
            panelWidth = panel.GetViewSize().x;

            root.SetActive(false);

            aRunner.OnFinishedAllActionsEvent += OnMoveToFinished;
        }

        /// <summary>
        /// 隐藏跑马灯UI
        /// </summary>
        private void HideUI()
        {
            isDisplaying = false;
            thSpBG.SetOnFinished(OnHideFinished);
            thSpBG.PlayReverse();
        }

        private void OnHideFinished()
        {
            root.SetActive(false);
        }

        /// <summary>
        /// 显示跑马灯UI信息面板
        /// </summary>
        private void ShowUI(ClientData.ChatInfo info)
        {
            lblContent.text = info.OriginContent;

            // The text travels its own width plus the panel width at oneSecondMovePixel. A
            // 300-pixel label in a 500-pixel panel moves to x = -800 over 800 / 100 = 8 seconds.
            var contentWidth = lblContent.width + panelWidth;

            float time = contentWidth / oneSecondMovePixel;

            tweenMoveTo.ToPosition = new Vector3(contentWidth * -1, 0, 0);
            tweenMoveTo.DurationSeconds = time;

            // Stopping before running restarts the sequence from the start for each message.
            aRunner.Stop();
            aRunner.Run();
        }

        private void OnMarqueeInfo()
        {
            // While a cycle is running, a new notice is ignored here. The running cycle fetches it
            // from ClientChat when the current scroll ends.
            if (!isDisplaying)
            {
                root.SetActive(true);

                tweenMoveTo.ResetStatus();
                isDisplaying = true;
                thSpBG.SetOnFinished(OnDisplayFinished);
                // The height tween is disabled and reset to its start value and factor 0, so
                // PlayForward always expands from closed, even after an interrupted collapse.
                thSpBG.enabled = false;
                thSpBG.value = thSpBG.from;
                thSpBG.tweenFactor = 0.0f;
                thSpBG.PlayForward();
            }
        }

        private void OnDisplayFinished()
        {
            var info = CSingleton<ClientData.ClientChat>.Singleton.GetOneAdminInfo();

            if (null == info)
            {
                HideUI();
            }
            else
            {
                ShowUI(info);
            }
        }

        private void OnMoveToFinished()
        {
            OnDisplayFinished();
        }

        private void OnChangeMarqueeUIActive(bool isDisplay)
        {
            if (isDisplay) { rootPanel.alpha = 1f; }
            else { rootPanel.alpha = 0f; }
        }

        /// <summary>
        /// 收到屏蔽聊天的确认回复时，清除当前显示的内容
        /// </summary>
        void OnCleanMarqueeUI()
        {
            if (isDisplaying)
            {
                aRunner.Stop();
                HideUI();
            }
        }
    }
}
