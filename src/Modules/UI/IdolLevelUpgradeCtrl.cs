/*
 * Shows a popup with an idol's level and four stats before and after an upgrade, over a captured
 * copy of the screen. Show starts a screen capture only when no capture is held. It then builds
 * the text from ClientIdol's old and new base info and activates the popup. Hide, reached from the
 * close button, destroys the captured texture so that the next Show captures again.
 */
using UnityEngine;
using System.Collections;
using Common;

using UnityGMClient.Network.Utility;

using ClientData;
namespace Modules.UI
{
    public class IdolLevelUpgradeCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject closeBtn;
        [SerializeField]
        private UILabel idolLevelLbl;
        [SerializeField]
        private UILabel otherInfoLbl;
        [SerializeField]
        private UITexture uplevelBgTex;


        private Texture tmpBgTex;
        private GameObject cachedGameObject;
        public GameObject CachedGameObject
        {
            get
            {
                if (null == cachedGameObject)
                {
                    cachedGameObject = gameObject;
                }

                return cachedGameObject;
            }
        }

        private void Start()
        {
            UIEventListener.Get(closeBtn).onClick = (go) =>
            {
                Hide();
            };
        }

        /// <summary>
        /// Waits for the end of the frame so rendering has finished before the camera is read.
        /// RenderStart and RenderEnd bracket the capture, and the resulting texture belongs to this
        /// component until Hide.
        /// </summary>
        private IEnumerator CaptureTexture()
        {
            RapidBlurEffect.RenderStart();
            yield return new WaitForEndOfFrame();
            tmpBgTex = CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer(gameObject.layer), new Rect(0, 0, Screen.width, Screen.height));
            uplevelBgTex.mainTexture = tmpBgTex;
            RapidBlurEffect.RenderEnd();
        }

        public void Show()
        {
            if (null == tmpBgTex)
            {
                // Runs on the shared UICoroutine host, because this object may still be inactive
                // here and an inactive object cannot start a coroutine. The capture completes a
                // frame later, after the labels have been set.
                UICoroutine.uiCoroutine.StartCoroutine(CaptureTexture());
            }
            ClientIdolBaseInfo oldInfo = CSingleton<ClientIdol>.Singleton.OldBaseInfo;
            ClientIdolBaseInfo newInfo = CSingleton<ClientIdol>.Singleton.NewBaseInfo;

            string idolLevelStr = Localization.Get("IdolLevel");
            // Each line shows the old value, then the new value wrapped in an NGUI color tag
            // closed by [-]; for example, level 3 to 4 gives "3  >>  [68EB68]4[-]".
            string levelChange = string.Format("{0}  >>  [68EB68]{1}[-]", oldInfo.idolLevel.ToString(), newInfo.idolLevel.ToString());
            idolLevelLbl.text = string.Format("{0} {1}", idolLevelStr, levelChange);

            string idolFeel = Localization.Get("IdolFeel");
            string feelChange = string.Format("{0}  >>  [68EB68]{1}[-]", oldInfo.feel.ToString(), newInfo.feel.ToString());
            string feelStr = string.Format("{0}  {1}", idolFeel, feelChange);

            string idolBeat = Localization.Get("IdolBeat");
            string beatChange = string.Format("{0}  >>  [68EB68]{1}[-]", oldInfo.beat.ToString(), newInfo.beat.ToString());
            string beatStr = string.Format("{0}  {1}", idolBeat, beatChange);

            string idolTechnique = Localization.Get("IdolTechnique");
            string techChange = string.Format("{0}  >>  [68EB68]{1}[-]", oldInfo.technique.ToString(), newInfo.technique.ToString());
            string techStr = string.Format("{0}  {1}", idolTechnique, techChange);

            string idolShape = Localization.Get("IdolShape");
            string shapeChange = string.Format("{0}  >>  [68EB68]{1}[-]", oldInfo.shape.ToString(), newInfo.shape.ToString());
            string shapeStr = string.Format("{0}  {1}", idolShape, shapeChange);

            // Two rows of two stats: feel and beat on the first line, technique and shape on the
            // second.
            otherInfoLbl.text = string.Format("{0}          {1}\n{2}          {3}", feelStr, beatStr, techStr, shapeStr);
            CachedGameObject.SetActive(true);
        }

        public void Hide()
        {
            if (null != tmpBgTex)
            {
                // The captured texture is destroyed explicitly, and clearing the field lets the
                // next Show capture afresh.
                Destroy(tmpBgTex);
                tmpBgTex = null;
            }
            CachedGameObject.SetActive(false);
        }
    }
}
