/*
 * Runs an optional, premium tutorial over the screen. Create opens the window with a list of steps
 * as extra data. OnShowWnd stores the list and shows the step at m_Index. Each step sizes and
 * fills a dialog, slides it into place and, when the step asks for it, frames a target widget
 * found by scene path. The same area goes to a background shader so that region can be
 * highlighted. A full-screen click moves to the next step. After the last step, or on the close
 * button, the dialog hides and its OnHide callback is set to Close.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_OptionalNoviceGuideWnd : UIWndBase
    {
        /// <summary>
        /// The steps of the current run. StartStepDelay and ShowFingerInUI index it with m_Index.
        /// </summary>
        private List<Item_t_novice_guide_premium> m_currentStep = new List<Item_t_novice_guide_premium>();
        [SerializeField] private UIPanel m_panel;
        [SerializeField] private UITexture m_textureBackground;
        [SerializeField] private GameObject m_objFullScreenCollider; // 全屏点击物体
        [SerializeField] private UISprite m_frameOfTarget; // 目标UI框
        [SerializeField] private BackAndForthWindow m_objDialog; // 文字对话框
        [SerializeField] private UILabel m_labelContent; // 对话框内容
        [SerializeField] private GameObject m_buttonFullScreen;

        [SerializeField] private UISprite m_TextBg;
        [SerializeField] private UISprite m_BtnClose;

        private Vector3 m_TextPos = new Vector3();
        /// <summary>
        /// m_Index is reset only in InitWndOnAwake and is advanced by each full-screen click.
        /// </summary>
        private int m_Index = 0;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_optional_novice_guide;
        }

        public static void Create(List<Item_t_novice_guide_premium> data)
        {
            UIManager.ShowUISync(UIFlag.ui_novice_guide, UIFlag.ui_optional_novice_guide, UIFlag.none, false, data);
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            Show = false;
            m_Index = 0;
            UIEventListener.Get(m_buttonFullScreen).onClick = OnClickFullScreenButton;
            UIEventListener.Get(m_BtnClose.cachedGameObject).onClick = ClickClose;
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null && wndData.ExData != null)
            {
                List<Item_t_novice_guide_premium> step = (List<Item_t_novice_guide_premium>)wndData.ExData;
                m_currentStep = step;
                StartStep(step, m_Index);
            }
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            m_objDialog.Hide();
            m_objDialog.OnHide = Close;
        }

        /// <summary>
        /// Toggles both this object and the panel object together.
        /// </summary>
        public bool Show
        {
            set
            {
                this.gameObject.SetActive(value);
                this.m_panel.gameObject.SetActive(value);
            }
        }
        public void StartStep(List<Item_t_novice_guide_premium> data, int m_index)//只接受由NoviceGuideSystem传过来的完整的data
        {
            m_panel.depth = 2000;
            Show = true;
            StartStepDelay(data, m_index);
        }
        /// <summary>
        /// The text position and target come from m_currentStep[m_Index], while size and text come
        /// from the arguments. Callers in this class pass m_currentStep and m_Index, so both
        /// describe the same step.
        /// </summary>
        private void StartStepDelay(List<Item_t_novice_guide_premium> data, int m_index)
        {
            m_buttonFullScreen.SetActive(true);
            GameHelper.Parse3DPos(m_currentStep[m_Index].f_TextPos, ref m_TextPos);
            // f_TextSize holds "width,height". For example, "400,120" sizes the text background to
            // 400 by 120, and a part that fails to parse becomes 0.
            string[] content = data[m_index].f_TextSize.Split(',');
            int.TryParse(content[0], out int weight);
            int.TryParse(content[1], out int height);
            m_TextBg.width = weight;
            m_TextBg.height = height;
            m_labelContent.text = Localization.Get(data[m_index].f_Content);

            // The dialog starts at y = -60 on the target's x, and its first move tween carries it
            // to the configured f_TextPos.
            m_objDialog.transform.localPosition = new Vector3(m_TextPos.x, -60f, 0f);
            var tween = m_objDialog.GetComponents<UIAnimation.Tween.TweenTransformMoveTo>();
            tween[0].ToPosition = m_TextPos;
            m_objDialog.Show();

            ShowFingerInUI(m_currentStep[m_Index].f_TargetUI);
        }
        private void ShowFingerInUI(string targetUI)
        {
            m_frameOfTarget.gameObject.SetActive(false);
            // Only steps whose f_HightLight is 1 show the frame and highlight; every other step
            // clears the highlight.
            if (m_currentStep[m_Index].f_HightLight == 1)
            {
                //通过路径获得指引点击UI
                GameObject targetUIObj = GameObject.Find(targetUI);
                UIWidget uiWidget = targetUIObj ? targetUIObj.GetComponent<UIWidget>() : null;
                // If the target object or its UIWidget is missing, the error is logged and the
                // frame stays hidden. The highlight left from the previous step is not changed.
                if (!targetUIObj || !uiWidget)
                {
                    Debug.LogError("!targetUIObj： " + m_currentStep);
                    return;
                }
                // The widget's world position is turned into screen pixels through the camera at
                // "UI Root/Camera", then into NGUI coordinates for the frame.
                Vector3 UICenterPos = GameObject.Find("UI Root/Camera").GetComponent<Camera>().WorldToScreenPoint(targetUIObj.transform.position);
                Vector2 NGUISize = GameHelper.NGUISize;
                Vector3 toNGUIPos = GameHelper.TransformScreenPosToNGUIPos(UICenterPos);

                m_frameOfTarget.gameObject.SetActive(true);
                m_frameOfTarget.transform.localPosition = toNGUIPos;
                m_frameOfTarget.width = uiWidget.width + 20;    //暂时20外边框大小
                m_frameOfTarget.height = uiWidget.height + 20;
                float areaBorder = 20;
                // The area is (xMin, xMax, yMin, yMax) as screen fractions. The frame adds 20 to
                // the widget size, and areaBorder then removes 20 from each half, so the area ends
                // up 10 units inside the widget on every side. Example: centre x 960 of 1920 gives
                // 0.5; a 200-wide widget gives a 220 frame; with NGUISize.x 1280, xMin is 0.5 +
                // (-110 + 20) / 1280 ≈ 0.4297 and xMax ≈ 0.5703.
                Vector4 uiArea = new Vector4(UICenterPos.x / Screen.width + (-m_frameOfTarget.width / 2f + areaBorder) / NGUISize.x,
                    UICenterPos.x / Screen.width + (m_frameOfTarget.width / 2f - areaBorder) / NGUISize.x,
                    UICenterPos.y / Screen.height + (-m_frameOfTarget.height / 2f + areaBorder) / NGUISize.y,
                    UICenterPos.y / Screen.height + (m_frameOfTarget.height / 2f - areaBorder) / NGUISize.y);
                TryHighLightPartialBackground(uiArea);
            }
            else
            {
                TryHighLightPartialBackground(Vector4.zero);
            }
        }
        /// <summary>
        /// The vector is written to the widget's material and to its draw call's dynamic material,
        /// the material NGUI actually renders with. Each write is skipped when its target is
        /// missing.
        /// </summary>
        private void TryHighLightPartialBackground(Vector4 uiArea)
        {
            if (m_textureBackground)
            {
                if (m_textureBackground.material)
                {
                    m_textureBackground.material.SetVector("_HightLightArea", uiArea);
                }

                if (m_textureBackground.drawCall)
                {
                    if (m_textureBackground.drawCall.dynamicMaterial)
                    {
                        m_textureBackground.drawCall.dynamicMaterial.SetVector("_HightLightArea", uiArea);
                    }
                }
            }
        }
        /// <summary>
        /// Clears the highlight and points the tween back at the start position before hiding, so
        /// the dialog slides back down. If steps remain it shows the next one; otherwise Close is
        /// set to run from the dialog's OnHide callback.
        /// </summary>
        private void OnClickFullScreenButton(GameObject obj)
        {
            TryHighLightPartialBackground(Vector4.zero);
            var tween = m_objDialog.GetComponents<UIAnimation.Tween.TweenTransformMoveTo>();
            tween[0].ToPosition = new Vector3(m_TextPos.x, -60f, 0f);
            m_objDialog.Hide();
            m_Index++;
            if (m_Index < m_currentStep.Count)
            {
                StartStepDelay(m_currentStep, m_Index);
                return;
            }

            m_objDialog.Hide();
            m_objDialog.OnHide = Close;
        }

        public void ClickClose(GameObject go)
        {
            m_objDialog.Hide();
            m_objDialog.OnHide = Close;
        }
    }
}
