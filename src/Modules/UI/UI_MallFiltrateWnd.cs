/*
 * Name-search popup for goods lists. The player types a name, and the filter button sends it to
 * whichever window opened this popup, then closes it. OnShowWnd takes an optional mall type byte
 * from the window data and loads the background. OnHideWnd stops the animation and releases the
 * background. Submitting the input passes the text through CommonFunc.GetStringByLength with
 * m_maxLength.
 */
using Common;
using ClientData;
using UnityGMClient.Network.Proto;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace Modules.UI
{
    public sealed class UI_MallFiltrateWnd : UIWndBase
    {
        [SerializeField] UITexture m_TxBg;
        [SerializeField] GameObject btnClose;
        [SerializeField] GameObject btnFiltrate;
        [SerializeField] UIInput input;
        [SerializeField] UIAnimation.Actions.ActionRunner actionRunner;

        ImageAssetItem m_AssetBg;
        /// <summary>
        /// 0 selects the main mall search. This value keeps its last setting when a later showing
        /// passes no data.
        /// </summary>
        byte _mallType;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_mall_filtrate;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = o =>
            {
                UIManager.HideUIWnd(UIID);
            };
            UIEventListener.Get(btnFiltrate).onClick = OnClickBtnFiltrate;
            EventDelegate.Add(input.onSubmit, () =>
            {
                input.value = CommonFunc.GetStringByLength(input.value, m_maxLength);
               
            });
        }

        public override void OnReadShow()
        {
            actionRunner.Run();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData != null)
            {
                // ExData must be a boxed byte; unboxing any other boxed type throws
                // InvalidCastException.
                _mallType = (byte)wndData.ExData;
            }

            // A new background asset is made on each showing and destroyed in OnHideWnd.
            m_AssetBg = new ImageAssetItem("UI_BG/", "idol_road_popwnd");
            m_AssetBg.Load(() =>
            {
                m_TxBg.mainTexture = m_AssetBg.TexObject;
            });
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            actionRunner.Stop();
            // The null guard covers a hide that has no loaded background.
            if (null == m_AssetBg)
            {
                return;
            }

            m_AssetBg.Destroy();
            m_AssetBg = null;
        }

        void OnClickBtnFiltrate(GameObject go)
        {
            // Empty input does nothing and leaves the popup open.
            if (string.IsNullOrEmpty(input.value))
            {
                return;
            }
            // PreUIID is the window this popup was opened from, and it decides which list receives
            // the search. Any other flag skips the search but still closes the popup.
            UIFlag flag = PreUIID;
            switch (flag)
            {
                    case UIFlag.ui_bag:
                    (UIManager.GetUIWnd(UIFlag.ui_bag) as UI_BagWnd).ShowGoodsByName(input.value);
                    break;
                    case UIFlag.ui_mall:
                    var mall = UIManager.GetUIWnd(UIFlag.ui_mall) as UI_MallWnd;
                    // Type 0 searches the main mall; any other value runs the country search with
                    // that type.
                    if (_mallType == 0)
                    {
                        mall.ShowGoodsByName(input.value);
                    }
                    else
                    {
                        mall.CountryShowGoodsByName(input.value, _mallType);
                    }
                    break;
                    case UIFlag.ui_baby_mall:
                    (UIManager.GetUIWnd(UIFlag.ui_baby_mall) as UI_BabyMallWnd).ShowGoodsByName(input.value);
                    break;
            }
            UIManager.HideUIWnd(UIID);
        }

        /// <summary>
        /// Used by the submit handler set in InitWndOnAwake as the length limit for the input text.
        /// </summary>
        int m_maxLength = 12;
    }
}
