/*
 * Shows a radial menu of quick actions for one baby and carries out the chosen one. Create opens
 * the window only when the baby is not being forgotten, passing the baby ID as window data;
 * otherwise it offers to cancel the forgetting through ClientBaby.Forget. OnShowWnd reads that ID,
 * starts the show animation, loads an effect and a portrait chosen by stage and sex, and places
 * one cloned item per enum value around a circle. A click on an item reaches OnClick, which plays
 * the hide animation, closes the window and only then calls TriggerAction to open the matching
 * window or request carrying. Carry results arrive later through the Baby_OnCarryRes message.
 */
using System;
using Common.Messenger;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    class UI_BabyQuickActionWnd : UI_AutoSortDepthWnd, UI_BabyQuickActionItem.IHanlder
    {
        #region 界面属性控制

        [SerializeField]
        private BackAndForthWindow m_animWindow;

        [SerializeField]
        private GameObject m_bgBtn;

        [SerializeField]
        private UI_BabyQuickActionItem m_template;

        [SerializeField]
        private Transform m_root;

        [SerializeField]
        private UITexture m_textureIcon;

        /// <summary>
        /// Both assets are created lazily in OnShowWnd and released in OnHideWnd; a null field
        /// means the asset is loaded again on the next show.
        /// </summary>
        private EffectAssetItem m_assetEffect;
        private ImageAssetItem m_assetImage;

        #endregion 界面属性控制

        /// <summary>
        /// Taken from the window data in OnShowWnd and used by every action; each item gets the
        /// same value through Reset.
        /// </summary>
        private uint m_babyID;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_baby_quick_action;
            }
        }

        #region 界面操作

        /// <summary>
        /// An m_nForgetTime of zero means the baby can be acted on, and any other value goes
        /// through a confirm box instead. onCancelForget may be null and runs only after a reply
        /// code of 0.
        /// </summary>
        public static void Create(uint babyID, Action onCancelForget)
        {
            if (CSingleton<ClientBaby>.Singleton.GetBabyByID(babyID).m_nForgetTime == 0)
            {
                // The baby ID travels as the window's extra data. OnShowWnd casts it back to uint,
                // so the boxed type must be uint.
                UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_quick_action, UIFlag.none, false, babyID);
            }
            else
            {
                string msg =Localization.Get("该宝宝正被遗忘中，无法进行操作。是否取消遗忘？");
                UIMessageMgr.ShowMessageBoxOKCancel(msg, () =>
                {
                    CSingleton<ClientBaby>.Singleton.Forget(babyID, false, (msgcode) =>
                    {
                        if (msgcode == 0)
                        {
                            msg = Localization.Get("已取消遗忘");
                            UIMessageMgr.ShowMessageTips(msg);
                            if (onCancelForget != null)
                            {
                                onCancelForget();
                            }
                        }
                        else
                        {
                            // A nonzero result code becomes text by using its decimal string as
                            // the localization key.
                            msg = Localization.Get(msgcode.ToString());
                            UIMessageMgr.ShowMessageBoxOnlyOK(msg);
                        }
                    });
                });
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // The listener lives as long as the window's messages are registered. RemoveMessage
            // must remove the same delegate, or the listener stays after the window is gone.
            Messenger.AddListener(MessengerEventDef.Baby_OnCarryRes, OnCarryBabyRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener(MessengerEventDef.Baby_OnCarryRes, OnCarryBabyRes);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // A click and any press change on the background both start the hide, so a tap outside
            // the ring dismisses the window.
            UIEventListener.Get(m_bgBtn).onClick = OnCickBgBtn;
            UIEventListener.Get(m_bgBtn).onPress = OnPressBgBtn;
        }

        private void OnCickBgBtn(GameObject go)
        {
            AnimHide();
        }

        private void OnPressBgBtn(GameObject go, bool state)
        {
            AnimHide();
        }

        /// <summary>
        /// Starts the hide animation and sets Close as its end callback, so the window closes only
        /// after the animation reports it has finished.
        /// </summary>
        private void AnimHide()
        {
            m_animWindow.Hide();
            m_animWindow.OnHide = Close;
        }

        /// <summary>
        /// Reacts to MeetChangeStateRes. Only a zero code starts the hide, and unlike AnimHide it
        /// does not set OnHide.
        /// </summary>
        private void OnDivorce(uint code)
        {
            if (code != 0)
            {
                return;
            }
            m_animWindow.Hide();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // Unboxes the ID passed by Create; a value boxed as any other type throws
            // InvalidCastException.
            m_babyID = (uint)wndData.ExData;
            base.OnShowWnd(wndData);

            // The root starts at zero scale before the show animation runs; the effect and the
            // ring items are parented under it.
            m_root.localScale = Vector3.zero;
            m_animWindow.Show();

            if (m_assetEffect == null)
            {
                m_assetEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_WaitRoom, "uifx_jiesuan");
                // When loading finishes, the effect is parented under m_root with a fixed local
                // offset and a uniform scale of 135.
                m_assetEffect.Load(() =>
                {
                    var effect = NGUITools.AddChild(m_root.gameObject, m_assetEffect.Prefab as GameObject);
                    effect.transform.localPosition = new Vector3(49, -135, 0);
                    effect.transform.localScale = new Vector3(135, 135, 135);
                    effect.SetActive(true);
                });
            }
            if (m_assetImage == null)
            {
                var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
                // The portrait name comes from the baby's numeric stage and sex; for example,
                // stage 2 and sex 1 give baby_2_1.
                var texName = string.Format("baby_{0}_{1}", baby.m_nStage, baby.m_nSex);
                m_assetImage = new ImageAssetItem("baby/icon", texName);
                m_assetImage.Load(() =>
                {
                    m_textureIcon.mainTexture = m_assetImage.TexObject;
                });
            }

            #region 生成性松紧

            // Places one item per enum member evenly around a circle of radius 160 centred on
            // m_root's origin. With the 8 current members the step is 360/8 = 45 degrees, so item
            // 0 (TakeAndRest) sits at (160, 0) and item 2 (Game) at (0, 160), going
            // counterclockwise.
            var arr = Enum.GetValues(typeof(UI_BabyQuickActionItem.Type));
            float r = 160;
            var center = Vector3.zero;
            const float Pi = 3.1415926f;
            // Converts the step from degrees to radians, because Mathf.Cos and Mathf.Sin take
            // radians; 45 degrees becomes about 0.785.
            var angle = 360.0f / arr.Length * Pi / 180;
            for (int i = 0; i < arr.Length; i++)
            {
                var type = (UI_BabyQuickActionItem.Type)arr.GetValue(i);
                var cur = NGUITools.AddChild(m_root.gameObject, m_template.gameObject).GetComponent<UI_BabyQuickActionItem>();

                var tempX = r * Mathf.Cos(angle * i);
                var tempY = r * Mathf.Sin(angle * i);
                var pos = new Vector3(tempX, tempY, 0) + center;
                cur.Reset(m_babyID, type, pos, this);
            }

            #endregion 生成性松紧
            // Added on each show and removed in OnHideWnd, so every show/hide cycle pairs one add
            // with one remove.
            Messenger<uint>.AddListener(MessengerEventDef.MeetChangeStateRes, OnDivorce);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Destroying the assets and setting the fields to null makes the next OnShowWnd load
            // them again. The texture reference is cleared before the asset that supplied it is
            // destroyed.
            if (m_assetEffect != null)
            {
                m_assetEffect.Destroy();
                m_assetEffect = null;
            }
            if (m_assetImage != null)
            {
                m_textureIcon.mainTexture = null;
                m_assetImage.Destroy();
                m_assetImage = null;
            }
            Messenger<uint>.RemoveListener(MessengerEventDef.MeetChangeStateRes, OnDivorce);
        }
        #endregion 界面操作

        #region 动作回调

        /// <summary>
        /// A carrier ID of 0 means nobody carries the baby, so this asks to carry it. The player's
        /// own role ID means this asks to stop carrying. Any other ID means another player holds
        /// the baby, and only a message box appears. The server result comes back through
        /// Baby_OnCarryRes.
        /// </summary>
        void CarryBaby()
        {
            var baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID);
            if (baby.m_nCarrierID == 0)
            {
                CSingleton<ClientBaby>.Singleton.Carry(baby.m_nID, true);
            }
            else if(baby.m_nCarrierID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
            {
                CSingleton<ClientBaby>.Singleton.Carry(baby.m_nID, false);
            }
            else
            {
                var msg = Localization.Get("该宝宝已被您的爱人携带了（注意：每个宝宝，同时只能被1人携带）");
                UIMessageMgr.ShowMessageBoxOnlyOK(msg);
            }
        }

        /// <summary>
        /// The tip depends on whether any baby is carried after the response, not on which request
        /// was sent.
        /// </summary>
        private void OnCarryBabyRes()
        {
            if (CSingleton<ClientBaby>.Singleton.GetCarriedBaby() != null)
            {
                var msg = Localization.Get("成功携带宝宝。");
                UIMessageMgr.ShowMessageTips(msg);
            }
            else
            {
                var msg = Localization.Get("成功取消携带宝宝。");
                UIMessageMgr.ShowMessageTips(msg);
            }
        }

        #endregion 动作回调
        #region UI_BabyQuickActionItem.IHanlder

        /// <summary>
        /// Replaces OnHide so that when the hide animation ends, the window closes first and then
        /// the chosen action runs; the action's window therefore opens after this one has closed.
        /// </summary>
        void UI_BabyQuickActionItem.IHanlder.OnClick(UI_BabyQuickActionItem self)
        {
            m_animWindow.Hide();
            m_animWindow.OnHide = () =>
            {
                Close();
                this.TriggerAction(self.ActionType);
            };
        }

        private void TriggerAction(UI_BabyQuickActionItem.Type type)
        {
            var babyID = m_babyID;
            // curBaby is looked up once, but only the Study case uses it.
            BabyInfo curBaby = CSingleton<ClientBaby>.Singleton.GetBabyByID(babyID);
            switch (type)
            {

                #region 亲子

                case UI_BabyQuickActionItem.Type.TakeAndRest:
                    CarryBaby();
                    break;
                case UI_BabyQuickActionItem.Type.Feed:
                    UI_BabyFeedWnd.Create(babyID);
                    break;
                case UI_BabyQuickActionItem.Type.Game:
                    UI_BabyGameWnd.Create();
                    break;
                case UI_BabyQuickActionItem.Type.Study:
                    UI_BabyStudyWnd.Create(curBaby);
                    break;
                case UI_BabyQuickActionItem.Type.ChildrenBag:
                    UI_BabyBagWnd.Create(babyID);
                    break;
                case UI_BabyQuickActionItem.Type.Travel:
                    
                    // Travel availability was already checked by the item's IsOpen. Here a trip
                    // already under way shows a tip instead of the prepare window.
                    if (CSingleton<ClientBaby>.Singleton.GetBabyByID(babyID).isTravel)
                    {
                        UIMessageMgr.ShowMessageTips("宝宝正在旅行中");
                    }
                    else
                    {
                        UI_Baby_TravelPrepareWnd.Create(babyID);
                    }
                    break;
                case UI_BabyQuickActionItem.Type.Data:
                    UI_BabyDataWnd.Create(babyID);
                    break;
                case UI_BabyQuickActionItem.Type.Action:
                    UI_BabyActionCardWnd.Create(babyID);
                    break;

                #endregion 亲子

                default:
                    throw new InvalidOperationException("Unknown type: " + type);
            }
        }

        #endregion UI_BabyQuickActionItem.IHanlder
    }
}
