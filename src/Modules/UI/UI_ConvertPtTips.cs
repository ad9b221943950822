/*
 * Shows a confirm popup with a gem cost. On OK it closes itself, stores the "don't ask again"
 * choice and runs the caller's callback. CreateUI puts the cost in a static field and passes the
 * callback as window data, which OnShowWnd reads back.
 */
using ClientData;
using Modules.UI;
using System;
using UnityEngine;
using UnityGMClient.Network.Utility;
using Common;

namespace Modules.UI
{
    public sealed class UI_ConvertPtTips : UI_VagueBackgroundWnd
    {
        [SerializeField] GameObject m_hint_btnCancel;
        [SerializeField] GameObject m_hint_btnOk;
        [SerializeField] UICheckBox m_hint_box;
        [SerializeField] UILabel m_LabelCostGem;
        System.Action okCallback;
        /// <summary>
        /// This field is static so CreateUI can set it before any instance is shown; a later
        /// CreateUI call overwrites it.
        /// </summary>
        static uint costGem;

        protected override UIFlag UIFlag
        {
            get
            {
                return UIFlag.ui_convert_pt_tips;
            }
        }

        public static void CreateUI(System.Action okCallback,uint gem)
        {
            costGem = gem;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, UIFlag.ui_convert_pt_tips, UIFlag.none, false, okCallback, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_hint_btnCancel).onClick = OnClickClose;
            UIEventListener.Get(m_hint_btnOk).onClick = OnClickBtnOK;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData.ExData != null)
            {
                // If no data is passed, the callback from the previous showing is kept.
                okCallback = (Action)wndData.ExData;
            }
            m_LabelCostGem.text = costGem.ToString();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        void OnClickBtnOK(GameObject go)
        {
            // The popup closes first, then the setting is saved inverted from the checkbox
            // (checked means stop prompting), and only then does the callback run.
            OnClickClose(null);
            //下次不再提示
            CSingleton<ClientData.ClientSetting>.Singleton.SetOpenPtToGemState(!m_hint_box.value);
            if (okCallback!=null)
            {
                okCallback();
            }
        }

    }
}
