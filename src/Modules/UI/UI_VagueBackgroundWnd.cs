/*
 * Base for windows with a blurred screenshot backdrop and a scale tween. On show, it plays the
 * tween forward and captures a blurred screen image into m_vagueBG; on hide, it destroys that
 * texture. Closing plays the tween in reverse and hides the window once the tween finishes.
 */
using UnityEngine;

namespace Modules.UI
{
    public abstract class UI_VagueBackgroundWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private TweenScale m_tweenRoot;
        [SerializeField]
        private UITexture m_vagueBG;
        [SerializeField]

        private GameObject m_btnClose;
        #region static

        /// <summary>
        /// The capture is bracketed by the blur effect's start and end, and taken from the NGUI
        /// camera of the object's layer over the full screen. The caller owns the returned texture.
        /// </summary>
        public static Texture2D GetVagueScreenShot(GameObject nguiObj)
        {
            RapidBlurEffect.RenderStart();
            Camera nguiCamera = NGUITools.FindCameraForLayer(nguiObj.layer);
            Rect rect = new Rect(0, 0, Screen.width, Screen.height);
            Texture2D tex = Common.CommonFunc.CaptureCamera(nguiCamera, rect);
            RapidBlurEffect.RenderEnd();
            return tex;
        }
        #endregion

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            if (m_btnClose)
            {
                UIEventListener.Get(m_btnClose).onClick = OnClickClose;
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_tweenRoot.PlayForward();
            // Clears the finish callback left by an earlier close, so the forward play doesn't
            // hide the window.
            m_tweenRoot.callWhenFinished = "";
            if (m_vagueBG)
                m_vagueBG.mainTexture = GetVagueScreenShot(this.gameObject);

        }


        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (m_vagueBG)
            {
                // A new screenshot texture is made on every show, so it is destroyed here to free
                // it.
                GameObject.Destroy(m_vagueBG.mainTexture);
                m_vagueBG.mainTexture = null;
            }
        }

        protected void OnClickClose(GameObject go)
        {
            CloseWindow();
        }


        /// <summary>
        /// 关闭窗口，缩小动画
        /// </summary>
        protected virtual void CloseWindow()
        {
            m_tweenRoot.PlayReverse();
            // The tween calls OnFinishCloseAnim on this object by name when it finishes, so
            // renaming that method breaks closing.
            m_tweenRoot.eventReceiver = gameObject;
            m_tweenRoot.callWhenFinished = "OnFinishCloseAnim";
        }

        private void OnFinishCloseAnim()
        {
            UIManager.HideUIWnd(UIID);
        }

    }
}
