/*
 * Shows a popup for one bubble item with its name, description, icon, owned count and where to
 * obtain it. Create wraps a config and count in BubbleInfoData and asks UIManager to show the
 * window. OnShowWnd receives that data and starts ShowWndAsync, which fills the labels, loads the
 * icon and plays the opening tween. Closing plays the same tween in reverse, and the window is
 * hidden only when it finishes, through OnFinishCloseAnim.
 */
using UnityEngine;
using System.Collections;
using System;
using Common;

namespace Modules.UI
{
    [AUTO.UIResourceAttribute("PreLoad/Handbook/BubbleInfoWnd", AUTO.eUILayerType.Normal, false, true)]
    public sealed class UI_BubbleInfoWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private TweenScale m_TsRoot;
        [SerializeField]
        private GameObject m_BtnClose;
        [SerializeField]
        private GameObject m_ObjGetPath;
        [SerializeField]
        private GameObject m_ObjCount;
        [SerializeField]
        private UITextureEx m_SpriteBG;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_LabelCountName;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private UILabel m_LabelContent;
        [SerializeField]
        private UILabel m_LabelDrop;
        [SerializeField]
        private UITexture m_TxIcon;
        /// <summary>
        /// Icon asset of the current show; ClearTxIcon releases it before the next load and on
        /// destroy.
        /// </summary>
        private ImageAssetItem m_IconElem;
        private Item_t_beautify_bubble config;

        protected override UIFlag UIFlag { get { return UIFlag.ui_bubble_info; } }

        public static void Create(uint id, int count)
        {
            // Takes the first entry whose f_Index equals id. Array.Find yields null when none
            // matches, and that null is passed on as the config.
            Create(Array.Find(Config_t_beautify_bubble.Singleton.Array, x => x.f_Index == id), count);
        }

        public static void Create(Item_t_beautify_bubble config, int count)
        {
            BubbleInfoData data = BubbleInfoData.CreateBubbleInfoData(config, count);
            // The data travels as the window's ExData and is cast back to BubbleInfoData in
            // ShowWndAsync.
            UIManager.ShowUISync(UIFlag.ui_bubble_info, UIFlag.none, data);
        }


        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            m_SpriteBG.SetMainTexture("CommonTex", "panel_bg_new", true);
            UIEventListener.Get(m_BtnClose).onClick = ClickBtnClose;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            SetActiveByRoot(true);
            StartCoroutine(ShowWndAsync(wndData));
        }
        IEnumerator ShowWndAsync(UIWndData wndData)
        {
            BubbleInfoData data = (BubbleInfoData)wndData.ExData;
            config = data.config;
            // A count of zero or below shows an empty count and a different localized label
            // instead of the number.
            if (data.count > 0)
            {
                // 数量：
                m_LabelCount.text = data.count.ToString();
                m_LabelCountName.text = Localization.Get("数量：");
            }
            else
            {
                m_LabelCount.text = "";
                m_LabelCountName.text = Localization.Get("未获得");
            }
            m_LabelName.text = config.f_Name;
            m_LabelContent.text = config.f_Description;

            // Frees the icon left from a previous show before loading again, so reopening does not
            // hold two assets.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("Beautify/Icon", config.f_Icon, true);
            // The texture is assigned only when the asynchronous load completes.
            m_IconElem.Load(delegate()
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });

            m_TsRoot.PlayForward();
            // Clears the OnFinishCloseAnim callback left by an earlier close. Without this, the
            // opening tween would hide the window as soon as it finished.
            m_TsRoot.callWhenFinished = "";
            // The gain path text is filled one frame later, after the tween has started.
            yield return null;

            m_LabelDrop.text = ClientData.ItemCommonDef.GetItemGainPathString(config.f_GainPath);
        }

        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }
        void OnDestroy()
        {
            ClearTxIcon();
        }

        void ClickBtnClose(GameObject go)
        {
            //隐藏动画 
            m_TsRoot.PlayReverse();
            // The tween sends the message named in callWhenFinished to this object, so
            // OnFinishCloseAnim runs when the reverse play ends.
            m_TsRoot.eventReceiver = gameObject;
            m_TsRoot.callWhenFinished = "OnFinishCloseAnim";
        }
        void OnFinishCloseAnim()
        {
            UIManager.HideUIWnd(UIID);
        }
    }
}
