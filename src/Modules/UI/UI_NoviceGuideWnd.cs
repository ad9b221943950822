/*
 * Runs one step of a novice guide overlay at a time. StartStep stores the step and, except for
 * FreeFinger steps, locks input behind a full-screen collider and a dimmed background. A coroutine
 * then waits before StartStepDelay picks how to present the step from its guide type. Dialog steps
 * show localized text, and sometimes rewards, and advance on a full-screen click. Finger steps
 * find the target by its scene path and either show a clone of a UI widget on this panel, or place
 * an invisible button over a world-map building or dance-room object. ClearAll resets the per-step
 * state before each step and on completion, and NoviceGuide.Instance decides what the next step
 * is.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;
using UIAnimation.Tween;
using ClientData;
using System;
using Cinemachine;
using Room;
using UI_Tag_Cell = UI_TagCell;

namespace Modules.UI
{
    public class UI_NoviceGuideWnd : MonoBehaviour 
    {
        /// <summary>
        /// Width and height, in NGUI units, of the click button and frame placed over a world-map
        /// building; dance-room targets use 200 instead.
        /// </summary>
        const int WorldBuildingSize = 250;
        [SerializeField] UIPanel m_panel;
        [SerializeField] UITexture m_textureBackground;
        [SerializeField] GameObject m_objFullScreenCollider;
        [SerializeField] GameObject m_fingerRightClick;
        [SerializeField] GameObject m_fingerLeftClick;
        [SerializeField] UISprite m_frameOfTarget;
        [SerializeField] UISprite m_spriteNearButton;
        [SerializeField] UILabel m_labelNearButton;
        [SerializeField] GameObject[] m_triangles;
        [SerializeField] UIWidget m_buttonWorldMapBuilding;
        [SerializeField] BackAndForthWindow m_objDialog;
        [SerializeField] UILabel m_labelContent;
        [SerializeField] UILabel m_labelDialogAndGoods;
        [SerializeField] UIGrid m_gridGoods;
        [SerializeField] GameObject m_buttonFullScreen;
        [SerializeField] UITexture m_textureGuider;
        [SerializeField] private GameObject BtnSkip;
        
        /// <summary>
        /// Step currently shown. It is null between steps, because ClearAll sets it to null first,
        /// and TriggeredSucceed and Update treat null as "no step".
        /// </summary>
        private NoviceGuideConfig.Step m_currentStep;
        /// <summary>
        /// Real object the step points at. UI targets stay hidden while their clone is shown, and
        /// ClearAll reactivates them without clearing this field, so TriggerEvent and
        /// OnClickWorldMapBuilding can still use it after ClearAll.
        /// </summary>
        private GameObject m_targetUIObj;
        /// <summary>
        /// Copy of a UI target, parented under m_panel; CloneTargetUI and ClearAll destroy any
        /// previous copy, so at most one is kept here.
        /// </summary>
        private GameObject m_cloneUIObj;
        /// <summary>
        /// Shared guider taken from GuiderManager.Instance; Update recreates it when it reports
        /// invalid, and OnDestroy disposes it.
        /// </summary>
        private GuiderManager m_guider;

        /// <summary>
        /// Switches both this object and the panel; hiding this object triggers OnDisable, which
        /// clears the current step.
        /// </summary>
        public bool Show
        {
            set
            {
                this.gameObject.SetActive(value);
                m_panel.gameObject.SetActive(value);
            }
        }

        private string StepContent
        {
            get
            {
                // Adds an NGUI colour tag for black text to the localized string and turns literal
                // backslash-n pairs into real line breaks, so "a\\nb" shows on two lines.
                return $"[000000FF]{Localization.Get(m_currentStep.Content)}".Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// The collider blocks clicks outside the guide, and the background texture dims the screen
        /// except for the area set through TryHighLightPartialBackground.
        /// </summary>
        private bool Lock
        {
            set
            {
                m_objFullScreenCollider.SetActive(value);
                m_textureBackground.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Reports whether the current step managed to show. Dialog and FreeFinger steps always
        /// count. Finger steps count only once a finger is active, which does not happen when the
        /// target path is not found or matches no known prefix.
        /// </summary>
        public bool TriggeredSucceed
        {
            get
            {
                if (m_currentStep == null)
                {
                    return false;
                }

                switch (m_currentStep.GuideType)
                {
                    case NoviceGuideConfig.GuideType.OnlyText:
                    case NoviceGuideConfig.GuideType.TextAndRewards:
                        return true;

                    case NoviceGuideConfig.GuideType.OnlyFinger:
                    case NoviceGuideConfig.GuideType.TextAndFinger:
                        return m_fingerLeftClick.activeSelf ||m_fingerRightClick.activeSelf;

                    case NoviceGuideConfig.GuideType.FreeFinger:
                        return true;

                    default:
                        throw new InvalidOperationException("Unknown guide type: " + m_currentStep.GuideType);
                }
            }
        }

        /// <summary>
        /// Starts hidden, wires the full-screen and skip buttons, and fetches the guider whose
        /// texture the dialog shows.
        /// </summary>
        void Awake()
        {
            this.Show = false;
            UIEventListener.Get(m_buttonFullScreen).onClick = OnClickFullScreenButton;
            UIEventListener.Get(BtnSkip).onClick = OnClickSkip;
            this.CreateGuider();
        }

        /// <summary>
        /// Also called from Update whenever the guider reports it is no longer valid, so the dialog
        /// texture keeps pointing at a live guider.
        /// </summary>
        private void CreateGuider()
        {
            m_guider = GuiderManager.Instance;
            m_guider.SetStyle(GuiderManager.Style.OnlyDabai);
            m_textureGuider.mainTexture = m_guider.Texture;
        }

        void OnDisable()
        {
            this.ClearAll();
        }

        /// <summary>
        /// Destroying the object runs OnDestroy, which clears the step and disposes the guider.
        /// </summary>
        public void Destroy()
        {
            GameObject.Destroy(this.gameObject);
        }

        void OnDestroy()
        {
            ClearAll();

            if (m_guider != null)
            {
                m_guider.Dispose();
                m_guider = null;
            }
        }

        public void StartStep(NoviceGuideConfig.Step data)
        {
            // FreeFinger steps leave input unlocked and drop the panel depth to 1 so the player
            // can use the world map directly; every other step locks input and raises the depth to
            // 2000.
            bool lokk = data.GuideType != NoviceGuideConfig.GuideType.FreeFinger;
            Lock = lokk;
            m_panel.depth = lokk ? 2000 : 1;

            // ClearAll nulls m_currentStep, so the step must be assigned after it. ClearAll does
            // not touch Lock or depth, so those settings survive.
            this.ClearAll();
            m_currentStep = data;
            // Started on GameDefine.Mono because this object may still be inactive here, and Unity
            // does not start coroutines on inactive objects.
            GameDefine.Mono.StartCoroutine(WaitLoadItemReward());
        }

        /// <summary>
        /// Disabling the UICamera blocks NGUI input during each wait. A path listed in m_DelaySteps
        /// first waits its own delay. In BubbleGuide dance mode the routine then polls each frame
        /// until the reward window's mask has been clicked; otherwise it waits a further 0.4 s. The
        /// listed path therefore waits 0.36 + 0.4 = 0.76 s outside BubbleGuide.
        /// </summary>
        System.Collections.IEnumerator WaitLoadItemReward()
        {
            // Expects the "UI Root/Camera" object to exist and to carry a UICamera.
            var uiRoot = GameObject.Find("UI Root/Camera");
            var uicamera = uiRoot.GetComponent<UICamera>();

            float delaySecond;
            if (m_DelaySteps.TryGetValue(m_currentStep.TargetUI, out delaySecond))
            {
                uicamera.enabled = false;
                yield return new WaitForSeconds(delaySecond);
                uicamera.enabled = true;
            }
            if (ClientRoom.Singleton.DanceGuideMode_New == Dance.eDanceGameMode.BubbleGuide)
            {
                while (!UI_ItemRewardWnd.IsClickMask)
                {
                    // Yielding any non-yield-instruction value resumes on the next frame.
                    yield return 1;
                }
            }
            else
            {
                uicamera.enabled = false;
                yield return new WaitForSeconds (0.4f);
                uicamera.enabled = true;
            }

            StartStepDelay();
        }

        /// <summary>
        /// Target paths that need an extra wait, in seconds, with input blocked before the step
        /// appears.
        /// </summary>
        private Dictionary<string, float> m_DelaySteps = new Dictionary<string, float>()
        {
                    {"UI Root/Camera/ui_starlight_theatre/Panel_17/Albums/Anchor_RightCenter/Albums/Bottom/Gift/ButtonWatchGift", 0.36f},
        };

        /// <summary>
        /// Shows the window and switches each part on or off for the step. The dialog and
        /// full-screen button are only for OnlyText and TextAndRewards. A pointer triangle is only
        /// for TextAndFinger, chosen by ContentPos: index 0 is bottom, 1 top, 2 right and 3 left.
        /// It then dispatches on the guide type.
        /// </summary>
        void StartStepDelay()
        {
            this.Show = true;
            bool isShowDialog = m_currentStep.GuideType == NoviceGuideConfig.GuideType.OnlyText || m_currentStep.GuideType == NoviceGuideConfig.GuideType.TextAndRewards;
            bool isTextAndFinger = m_currentStep.GuideType == NoviceGuideConfig.GuideType.TextAndFinger;
            bool isOnTop = isTextAndFinger && m_currentStep.ContentPos == NoviceGuideConfig.ContentPos.Top;
            bool isOnBottom = isTextAndFinger && m_currentStep.ContentPos == NoviceGuideConfig.ContentPos.Bottom;
            bool isOnLeft = isTextAndFinger && m_currentStep.ContentPos == NoviceGuideConfig.ContentPos.Left;
            bool isOnRight = isTextAndFinger && m_currentStep.ContentPos == NoviceGuideConfig.ContentPos.Right;

            // The voice line plays on the dub channel only when guide audio is enabled and the
            // step names a clip.
            if (GameDefine.IsOpenGuideAudio && !string.IsNullOrEmpty(m_currentStep.GuideAudio))
            {
                AudioManager.PlayAudio(m_currentStep.GuideAudio, eAudioChannel.Dub, null, -1.0f);
            }

            if (isShowDialog)
            {
                m_objDialog.Show();
            }
            else
            {
                m_objDialog.Hide();
            }

            // ShowDialog turns this button off again until PlayGuiderAction runs.
            m_buttonFullScreen.SetActive(isShowDialog);
            m_triangles[1].SetActive(isOnTop);
            m_triangles[0].SetActive(isOnBottom);
            m_triangles[3].SetActive(isOnLeft);
            m_triangles[2].SetActive(isOnRight);

            switch (m_currentStep.GuideType)
            {
                case NoviceGuideConfig.GuideType.OnlyText:
                case NoviceGuideConfig.GuideType.TextAndRewards:
                    this.ShowDialog();
                    break;

                case NoviceGuideConfig.GuideType.OnlyFinger:
                    this.ShowFinger(null);
                    break;

                case NoviceGuideConfig.GuideType.TextAndFinger:
                    this.ShowFingerAndText();
                    break;

                case NoviceGuideConfig.GuideType.FreeFinger:
                    this.ShowFreeFingerInWorldMap(m_currentStep.TargetUI);
                    break;

                default:
                    throw new InvalidOperationException("Unknown guide type: " + m_currentStep.GuideType);
            }
        }

        /// <summary>
        /// Picks the reward string by the player's sex. If it parses to at least one item, the text
        /// goes in the label beside the goods grid; otherwise it goes in the plain content label.
        /// </summary>
        void ShowDialog()
        {
            List<GameHelper.RewardItem> rewards = null;
            string rewardStr = (ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy) ? m_currentStep.ToShowBoyRewards : m_currentStep.ToShowGirlRewards;
            if (!string.IsNullOrEmpty(rewardStr))
            {
                rewards = GameHelper.ParseRewards(rewardStr);
            }
            bool hasRewards = (rewards != null && rewards.Count > 0);
            m_labelContent.gameObject.SetActive(!hasRewards);
            m_labelDialogAndGoods.gameObject.SetActive(hasRewards);

            // Removes goods left over from an earlier dialog step before the new items are added.
            foreach (Transform child in m_gridGoods.transform)
            {
                GameObject.Destroy(child.gameObject);
            }

            if (hasRewards)
            {
                m_labelDialogAndGoods.text = StepContent;
                for (int i = 0; i < rewards.Count; ++i)
                {
                    // Items are shrunk to 0.7 scale, and their colliders are turned off so the
                    // goods do not take clicks.
                    GoodsItemCtrl item = GoodsItemCtrl.Create(m_gridGoods.gameObject);
                    item.Show(rewards[i], false, false, true);
                    item.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    item.GetComponent<BoxCollider>().enabled = false;
                }
                m_gridGoods.Reposition();
            }
            else
            {
                m_labelContent.text = StepContent;
            }

            // The dialog cannot be dismissed until PlayGuiderAction turns the full-screen button
            // back on 0.4 s later, together with the guider animation.
            m_buttonFullScreen.SetActive(false);
            this.Invoke("PlayGuiderAction", 0.4f);
            m_guider.TryOpenLight();

        }

        /// <summary>
        /// Runs through Invoke from ShowDialog and plays the step's guider action.
        /// </summary>
        void PlayGuiderAction()
        {
            m_guider.PlayDabaiAction(m_currentStep.GuiderAction);
            m_buttonFullScreen.SetActive(true);
        }

        /// <summary>
        /// Passes ResetText as the finish callback so the text box is placed only after the target
        /// frame has its position and size.
        /// </summary>
        void ShowFingerAndText()
        {
            this.ShowFinger(this.ResetText);
        }

        /// <summary>
        /// Places the text sprite so its edge touches the chosen side of the frame. For example,
        /// with the frame at y 0 and height 140 and a sprite height of 100, Top gives y = 0 + 70 +
        /// 50 = 120.
        /// </summary>
        void ResetText()
        {
            m_spriteNearButton.gameObject.SetActive(true);
            m_labelNearButton.text = StepContent;

            Vector3 framePos = m_frameOfTarget.transform.localPosition;
            Vector2 frameSize = new Vector2(m_frameOfTarget.width, m_frameOfTarget.height);
            float x, y;
            switch (m_currentStep.ContentPos)
            {
                case NoviceGuideConfig.ContentPos.Top:
                    x = framePos.x;
                    y = framePos.y + frameSize.y / 2f + m_spriteNearButton.height / 2f;
                    break;

                case NoviceGuideConfig.ContentPos.Bottom:
                    x = framePos.x;
                    y = framePos.y - frameSize.y / 2f - m_spriteNearButton.height / 2f;
                    break;

                case NoviceGuideConfig.ContentPos.Left:
                    x = framePos.x - frameSize.x / 2f - m_spriteNearButton.width / 2f;
                    y = framePos.y;
                    break;

                case NoviceGuideConfig.ContentPos.Right:
                    x = framePos.x + frameSize.x / 2f + m_spriteNearButton.width / 2f;
                    y = framePos.y;
                    break;

                default:
                    throw new InvalidOperationException("Unknown content pos: " + m_currentStep.ContentPos);
            }

            m_spriteNearButton.transform.localPosition = new Vector3(x, y);
        }

        /// <summary>
        /// Chooses the left or right finger for the step. A step with no finger type logs an error
        /// and moves straight on to the next step without showing anything.
        /// </summary>
        void ShowFinger(Action onFinished)
        {
            switch (m_currentStep.FingerType)
            {
                case NoviceGuideConfig.FingerType.None:
                    Debug.LogError("m_stepData.GuideType is only finger, but FingerType is none");
                    this.GoToNextStep();
                    break;

                case NoviceGuideConfig.FingerType.LeftClick:
                    this.ShowFinger(m_fingerLeftClick, m_currentStep.TargetUI, onFinished);
                    break;

                case NoviceGuideConfig.FingerType.RightClick:
                    this.ShowFinger(m_fingerRightClick, m_currentStep.TargetUI, onFinished);
                    break;

                default:
                    throw new InvalidOperationException("Unknown finger type: " + m_currentStep.FingerType);
            }
        }

        /// <summary>
        /// The prefix of the target path decides the lookup: the NGUI hierarchy, the world map, or
        /// the dance room. A path matching none only logs an error, so no finger appears and
        /// TriggeredSucceed stays false.
        /// </summary>
        void ShowFinger(GameObject finger, string targetUI, Action onFinished)
        {
            if (targetUI.StartsWith("UI Root/Camera"))
            {
                this.ShowFingerInUI(finger, targetUI, onFinished);
            }
            else if (targetUI.StartsWith("WorldMap2(Clone)"))
            {
                this.ShowFingerInWorldMap(finger, targetUI, onFinished);
            }
            else if (targetUI.StartsWith("DanceRoot"))
            {
                this.ShowFingerInDanceRoom(finger, targetUI, onFinished);
            }
            else
            {
                Debug.LogError("Unknown target ui: " + m_currentStep.TargetUI);
            }
        }

        /// <summary>
        /// Hides the real widget and shows a clone on this panel, above the lock and the dimmed
        /// background, where it takes the click. The finger and frame sit at the clone's local
        /// position plus its collider centre. The clone's root must carry a BoxCollider.
        /// </summary>
        void ShowFingerInUI(GameObject finger, string targetUI, Action onFinished)
        {
            GameObject targetUIObj = GameObject.Find(targetUI);
            if (!targetUIObj)
            {
                Debug.LogError("!targetUIObj： " + m_currentStep);
                return;
            }
            m_targetUIObj = targetUIObj;
            // Stays hidden until ClearAll reactivates it.
            targetUIObj.SetActive(false);

            GameObject cloneTargetUI = this.CloneTargetUI(targetUIObj);
            if (m_currentStep.StrengthenHightlight)
            {
                StrengthHighlight(cloneTargetUI, targetUIObj);
            }

            // The invisible overlay button is only for world-map and dance-room targets.
            m_buttonWorldMapBuilding.gameObject.SetActive(false);

            // Removes the drag-scroll component so drags on the clone are not forwarded to a
            // scroll view.
            var combineUi = cloneTargetUI.GetComponent<UIDragScrollView>();
            if (combineUi)
            {
                Destroy(combineUi);
            }

            InitTargetUIGameObject(cloneTargetUI, targetUIObj);

            BoxCollider collider = cloneTargetUI.GetComponent<BoxCollider>();
            Vector3 addr = cloneTargetUI.transform.localPosition + collider.center;
            finger.transform.localPosition = addr;
            finger.SetActive(true);

            m_frameOfTarget.gameObject.SetActive(true);
            m_frameOfTarget.transform.localPosition = addr;
            int width, height;
            // The frame takes the step's FrameSize if it has one, or else the collider size. It
            // then gets 20 units of margin on each side, so a 200x80 collider gives a 240x120
            // frame.
            if (m_currentStep.FrameSize != null)
            {
                width = (int)m_currentStep.FrameSize.Value.x;
                height = (int)m_currentStep.FrameSize.Value.y;
            }
            else
            {
                width = (int)collider.size.x;
                height = (int)collider.size.y;
            }
            m_frameOfTarget.width = width + 40;
            m_frameOfTarget.height = height + 40;
            if (onFinished != null)
            {
                onFinished();
            }
        }

        /// <summary>
        /// When the clone carries a move tween, the tween is stopped and the original is moved to
        /// the tween's end position. The clone is then snapped to the original's world position, so
        /// it appears where the widget comes to rest rather than partway through its animation.
        /// </summary>
        void InitTargetUIGameObject(GameObject cloneUI, GameObject oldUI)
        {
            var tweenTransformMovto = cloneUI.GetComponent<TweenTransformMoveTo>();
            if (tweenTransformMovto)
            {
                tweenTransformMovto.enabled = false;
                oldUI.transform.localPosition = tweenTransformMovto.ToPosition;
                cloneUI.transform.position = oldUI.transform.position;
            }
        }

        /// <summary>
        /// Runs only when the original's parent is a UI_Tag_Cell. It turns every label white and
        /// switches sprites named with "_1" at the end to "_2"; Replace changes every "_1" in the
        /// name, not just the last one.
        /// </summary>
        void StrengthHighlight(GameObject cloneUI, GameObject srcUI)
        {
            if (cloneUI && srcUI && srcUI.transform.parent && srcUI.transform.parent.GetComponent<UI_Tag_Cell>())
            {
                var labels = cloneUI.GetComponentsInChildren<UILabel>();
                var sprites = cloneUI.GetComponentsInChildren<UISprite>();
                for (int i = 0; i < labels.Length; i++)
                {
                    labels[i].color = Color.white;
                }
                for (int i = 0; i < sprites.Length; i++)
                {
                    if (sprites[i].spriteName.EndsWith("_1"))
                    {
                        sprites[i].spriteName = sprites[i].spriteName.Replace("_1", "_2");
                    }
                }
            }

        }

        /// <summary>
        /// Instantiates the copy at the original's world position, with identity rotation and unit
        /// scale. It either schedules an automatic click after AutoExecuteTime or waits for the
        /// player to click it.
        /// </summary>
        GameObject CloneTargetUI(GameObject targetUIObj)
        {
            if (m_cloneUIObj)
            {
                GameObject.Destroy(m_cloneUIObj);
            }

            GameObject cloneUI = GameObject.Instantiate(targetUIObj, targetUIObj.transform.position, Quaternion.identity, m_panel.transform);
            m_cloneUIObj = cloneUI;
            // The original was deactivated before cloning, so the copy starts inactive and has to
            // be switched on here.
            cloneUI.SetActive(true);
            cloneUI.transform.localScale = Vector3.one;

            if (m_currentStep.AutoExecuteTime > 0.0f)
            {
                Invoke("ClickCloneUI", m_currentStep.AutoExecuteTime);
            }
            else
            {
                UIEventListener.Get(cloneUI).onClick = OnClickCloneUI;
            }

            // Only the clone's root collider stays enabled, so nested buttons in the copy cannot
            // be clicked on their own.
            Collider[] colliders = cloneUI.GetComponentsInChildren<Collider>();
            foreach (var collider in colliders)
            {
                collider.enabled = (collider.gameObject == cloneUI);
            }

            var widget = cloneUI.GetComponent<UIWidget>();
            if (widget)
            {
                widget.alpha = 1;
            }

            // If the lowest widget depth is negative, every depth is raised by the same amount so
            // the lowest becomes 0 and the order is kept; for example, -3, 0, 5 become 0, 3, 8.
            var widgets = cloneUI.GetComponentsInChildren<UIWidget>();
            var minDepth = 0;
            for (var i = 0; i < widgets.Length; i++)
            {
                var ui = widgets[i];
                if (ui.depth < minDepth)
                {
                    minDepth = ui.depth;
                }
            }

            if (minDepth < 0)
            {
                for (var i = 0; i < widgets.Length; i++)
                {
                    widgets[i].depth -= minDepth;
                }
            }

            return cloneUI;
        }

        /// <summary>
        /// Asks the world map to centre the building. Once centring finishes, the building's world
        /// position is converted to a screen point and then to an NGUI position, where the finger,
        /// a 250-unit invisible button and the frame are placed. onFinished runs inside that
        /// callback, after the frame is set.
        /// </summary>
        void ShowFingerInWorldMap(GameObject finger, string targetUI, Action onFinished)
        {
            GameObject targetObj = GameObject.Find(targetUI);
            if (!targetObj)
            {
                Debug.LogError("!targetObj： " + m_currentStep);
                return;
            }
            m_targetUIObj = targetObj;

            BoxCollider collider = targetObj.GetComponent<BoxCollider>();
            var worldMapCenter = AppInterface.GUIModule.WorldMapCtrl.View;
            worldMapCenter.MoveBuildingToCenter(collider, () =>
            {
                Vector3 addr = AppInterface.GUIModule.WorldMapCtrl.View.Camera.WorldToScreenPoint(targetObj.transform.position);
                Vector2 uiSize = GameHelper.NGUISize;
                Vector3 pos = GameHelper.TransformScreenPosToNGUIPos(addr);
                finger.transform.localPosition = pos;
                finger.SetActive(true);

                UIEventListener.Get(m_buttonWorldMapBuilding.gameObject).onClick = OnClickWorldMapBuilding;
                m_buttonWorldMapBuilding.gameObject.SetActive(true);
                m_buttonWorldMapBuilding.transform.localPosition = pos;
                m_buttonWorldMapBuilding.width = WorldBuildingSize;
                m_buttonWorldMapBuilding.height = WorldBuildingSize;

                m_frameOfTarget.gameObject.SetActive(true);
                m_frameOfTarget.transform.localPosition = pos;
                m_frameOfTarget.width = WorldBuildingSize;
                m_frameOfTarget.height = WorldBuildingSize;

                float borderOffset = 20f;
                // Highlight rectangle as screen fractions (xmin, xmax, ymin, ymax): the centre
                // fraction plus or minus half the frame minus the 20-unit border, divided by the
                // NGUI size. For example, an x of 540 on a 1080-wide screen and NGUI width gives
                // 0.5 ± 105/1080, about 0.403 to 0.597.
                Vector4 uiArea = new Vector4(addr.x / Screen.width - (m_frameOfTarget.width / 2f - borderOffset) / uiSize.x, addr.x / Screen.width + (m_frameOfTarget.width / 2f - borderOffset) / uiSize.x,
                    addr.y / Screen.height - (m_frameOfTarget.height / 2f - borderOffset) / uiSize.y, addr.y / Screen.height + (m_frameOfTarget.height / 2f - borderOffset) / uiSize.y);
                TryHighLightPartialBackground(uiArea);
                if (onFinished != null)
                {
                    onFinished();
                }
            });
        }

        /// <summary>
        /// Works like the world-map case, but uses the main camera and no centring, and finishes at
        /// once. A click on the 200-unit button goes to OnClickSpirit.
        /// </summary>
        void ShowFingerInDanceRoom(GameObject finger, string targetUI, Action onFinished)
        {
            GameObject targetObj = GameObject.Find(targetUI);
            if (!targetObj)
            {
                Debug.LogError("!targetObj" + m_currentStep);
                return;
            }
            m_targetUIObj = targetObj;

            Camera camMain = Camera.main;
            Vector3 aimPoint = camMain.WorldToViewportPoint(targetObj.transform.position);
            // Clamping the viewport point to 0..1 pins the finger to the screen edge when the
            // target is off screen.
            aimPoint.x = Mathf.Clamp01(aimPoint.x);
            aimPoint.y = Mathf.Clamp01(aimPoint.y);
            Vector3 addr = camMain.ViewportToScreenPoint(aimPoint);
            Vector2 uiSize = GameHelper.NGUISize;
            Vector3 pos = GameHelper.TransformScreenPosToNGUIPos(addr);
            finger.transform.localPosition = pos;
            finger.SetActive(true);

            int buttonSize = 200;

            UIEventListener.Get(m_buttonWorldMapBuilding.gameObject).onClick = OnClickSpirit;
            m_buttonWorldMapBuilding.gameObject.SetActive(true);
            m_buttonWorldMapBuilding.transform.localPosition = pos;
            m_buttonWorldMapBuilding.width = buttonSize;
            m_buttonWorldMapBuilding.height = buttonSize;

            m_frameOfTarget.gameObject.SetActive(true);
            m_frameOfTarget.transform.localPosition = pos;
            m_frameOfTarget.width = buttonSize;
            m_frameOfTarget.height = buttonSize;

            float borderOffset = 20f;
            Vector4 uiArea = new Vector4(addr.x / Screen.width - (m_frameOfTarget.width / 2f - borderOffset) / uiSize.x, addr.x / Screen.width + (m_frameOfTarget.width / 2f - borderOffset) / uiSize.x,
                    addr.y / Screen.height - (m_frameOfTarget.height / 2f - borderOffset) / uiSize.y, addr.y / Screen.height + (m_frameOfTarget.height / 2f - borderOffset) / uiSize.y);
            TryHighLightPartialBackground(uiArea);
            if (onFinished != null)
            {
                onFinished();
            }
        }

        /// <summary>
        /// Shows only the right finger, with no frame, button or highlight; input is unlocked, so
        /// the player clicks the real building. A missing target sets m_targetUIObj to null so
        /// Update retries on later frames.
        /// </summary>
        void ShowFreeFingerInWorldMap(string targetUI)
        {
            GameObject targetObj = GameObject.Find(targetUI);
            if (!targetObj)
            {
                Debug.LogError("!targetObj: " + targetUI + "  " + m_currentStep);
                m_targetUIObj = null;
                return;
            }
            m_targetUIObj = targetObj;

            Vector3 pos = CalcWorldMapBuildingUIPos(targetObj);
            // The finger is placed before the map finishes centring; Update then moves it to the
            // building's current position every frame.
            m_fingerRightClick.transform.localPosition = pos;
            m_fingerRightClick.SetActive(true);

            BoxCollider collider = targetObj.GetComponent<BoxCollider>();
            var worldMapCenter = AppInterface.GUIModule.WorldMapCtrl.View;
            worldMapCenter.MoveBuildingToCenter(collider, null);
        }

        Vector3 CalcWorldMapBuildingUIPos(GameObject buildingObj)
        {
            return GameHelper.TransformScreenPosToNGUIPos(AppInterface.GUIModule.WorldMapCtrl.View.Camera.WorldToScreenPoint(buildingObj.transform.position));
        }

        /// <summary>
        /// During a FreeFinger step, the finger shows only while the world map is open. It looks
        /// the target up again if it is gone, which also asks the map to centre it again, and then
        /// follows the building each frame. The guider validity check runs every frame, with or
        /// without a step.
        /// </summary>
        void Update()
        {
            if (m_currentStep != null && m_currentStep.GuideType == NoviceGuideConfig.GuideType.FreeFinger)
            {
                bool showing = AppInterface.GUIModule.WorldMapCtrl.Showing;
                m_fingerRightClick.SetActive(showing);
                if (showing)
                {
                    if (!m_targetUIObj)
                    {
                        this.ShowFreeFingerInWorldMap(m_currentStep.TargetUI);
                    }

                    if (m_targetUIObj)
                    {
                        Vector3 pos = CalcWorldMapBuildingUIPos(m_targetUIObj);
                        m_fingerRightClick.transform.localPosition = pos;
                    }
                }
            }

            if (!m_guider.IsValid)
            {
                CreateGuider();
            }
        }

        /// <summary>
        /// Writes the rectangle both to the widget's material and, when present, to the draw call's
        /// dynamic material that NGUI renders with. ClearAll passes a zero rectangle.
        /// </summary>
        void TryHighLightPartialBackground(Vector4 uiArea)
        {
            if (m_textureBackground)
            {
                if (m_textureBackground.material)
                {
                    m_textureBackground.material.SetVector("_HightLightArea", uiArea);
                }

                if (m_textureBackground.drawCall && m_textureBackground.drawCall.dynamicMaterial)
                {
                    m_textureBackground.drawCall.dynamicMaterial.SetVector("_HightLightArea", uiArea);
                }
            }
        }

        void OnClickCloneUI(GameObject obj)
        {
            ClickCloneUI();
        }

        /// <summary>
        /// Reached by a click on the clone or by the delayed auto-click, which ClearAll cancels
        /// when the step ends. ClearAll runs first so the original is active again before
        /// TriggerEvent replays the click on it.
        /// </summary>
        void ClickCloneUI()
        {
            this.ClearAll();
            this.TriggerEvent();
            this.GoToNextStep();
        }

        /// <summary>
        /// Unless skip-event mode is on, forwards the click to the world map as a click on the
        /// building's collider, then advances in either case.
        /// </summary>
        void OnClickWorldMapBuilding( GameObject obj )
        {
            this.ClearAll();
            if (CheckCanTriggerEvent())
            {
                Collider collider = m_targetUIObj.GetComponent<Collider>();
                AppInterface.GUIModule.WorldMapCtrl.View.ClickMap(collider);
            }
            this.GoToNextStep();
        }

        /// <summary>
        /// The spirit is clicked only when the current room is a SpiritCityGuideRoom; the guide
        /// advances in either case.
        /// </summary>
        void OnClickSpirit(GameObject obj)
        {
            this.ClearAll();
            SpiritCityGuideRoom room = AppInterface.RoomModule.GetRoom() as SpiritCityGuideRoom;
            if (room != null)
            {
                room.ClickSpirit();
            }
            this.GoToNextStep();
        }

        /// <summary>
        /// Replays the click on the real target. A checkbox is set to checked through its own Set
        /// call; otherwise the onClick delegate registered on its UIEventListener is invoked
        /// directly, if there is one.
        /// </summary>
        void TriggerEvent()
        {
            if (!this.CheckCanTriggerEvent())
            {
                return;
            }

            // UI 按钮的响应消息
            GameObject go = m_targetUIObj;
            UICheckBox check = go.GetComponent<UICheckBox>();
            if (check)
            {
                check.Set(true, true);
            }
            else//UIButton
            {
                UIEventListener.VoidDelegate e = UIEventListener.Get(go).onClick;
                if (e != null)
                {
                    e(go);
                }
            }
        }
        
        /// <summary>
        /// 跳过请求时，不会触发新手引导事件
        /// </summary>
        private bool CheckCanTriggerEvent()
        {
            // The current step comes from NoviceGuide rather than m_currentStep, which has already
            // been cleared by the time callers reach this check. Only a value of 1 turns
            // forwarding off.
            if (NoviceGuide.Instance.NoviceGuideStep().SkipBtnEvent == 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends the current step's presentation: it cancels the pending auto-click, reactivates the
        /// real target, hides the finger, frame, button and dialog parts, destroys the clone and
        /// clears the highlight. It leaves Lock, panel depth and visibility as they are; StartStep
        /// or Show changes those.
        /// </summary>
        void ClearAll()
        {
            m_currentStep = null;
            CancelInvoke("ClickCloneUI");

            if (m_targetUIObj)
            {
                m_targetUIObj.SetActive( true );
            }

            m_buttonWorldMapBuilding.gameObject.SetActive(false);
            m_fingerLeftClick.SetActive(false);
            m_fingerRightClick.SetActive(false);
            m_frameOfTarget.gameObject.SetActive(false);
            m_spriteNearButton.gameObject.SetActive(false);
            m_objDialog.Hide();
            m_buttonFullScreen.SetActive(false);

            if (m_cloneUIObj)
            {
                GameObject.Destroy(m_cloneUIObj);
            }

            TryHighLightPartialBackground(Vector3.zero);
        }

        /// <summary>
        /// Dismisses a dialog step once PlayGuiderAction has made the button clickable.
        /// </summary>
        void OnClickFullScreenButton(GameObject obj)
        {
            this.ClearAll();
            this.GoToNextStep();
        }

        /// <summary>
        /// Skipping is left to NoviceGuide; nothing is cleared here.
        /// </summary>
        void OnClickSkip(GameObject go)
        {
            NoviceGuide.Instance.OnSkipClickHandler();
        }

        /// <summary>
        /// NoviceGuide decides what comes next and may call StartStep again.
        /// </summary>
        void GoToNextStep()
        {
            NoviceGuide.Instance.TryTriggerNextStep();
        }
    }
}
