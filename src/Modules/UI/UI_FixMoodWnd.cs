/*
 * A mood picker window opened over the personal info window. InitWndOnAwake reads the mood list
 * from the config singleton. OnShowWnd takes the current mood from the MoodIndex passed as extra
 * data and shows the mood wheel at it, with this window as owner. OK sends m_index's mood index to
 * the ClientPlayer singleton and closes.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network;

namespace Modules.UI
{
    public class UI_FixMoodWnd:UIWndBase
    {
        [SerializeField]
        private UITextureEx m_bg;
        [SerializeField]
        private UISprite m_CloseBtn;
        [SerializeField]
        private UISprite m_OkBtn;
        [SerializeField]
        private UIWrapContentMood m_ContentMood;
        [SerializeField]
        private UILabel m_CenterMood;
        private List<Item_t_mood> m_mood;
        private MoodIndex m_index;
        /// <summary>
        /// Whatever MoodIndex this property holds when OK is clicked is the one that gets sent.
        /// </summary>
        public MoodIndex CurrSelectMood
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }

        public static void Create(object exData)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_fix_mood, UIFlag.none, false, exData, UIFlag.none);
        }
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_fix_mood;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_bg.SetMainTexture("CommonTex/", "panel_bg_new");
            UIEventListener.Get(m_CloseBtn.gameObject).onClick = OnCloseClick;
            UIEventListener.Get(m_OkBtn.gameObject).onClick = OnOkClick;
            m_mood = Config_t_mood.Singleton.MoodList;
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
                // The same MoodIndex object passed in as extra data is kept, not a copy.
                m_index = wndData.ExData as MoodIndex;
                m_ContentMood.ShowMood(m_mood, m_index.m_moodIndex,this);
            }
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        public void OnCloseClick(GameObject go)
        {
            Close();
        }
        public void OnOkClick(GameObject go)
        {
            UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.SendMsgChangeMood(m_index.m_moodIndex);
            Close();
        }
        /// <summary>
        /// Wraps a byte mood index; instances arrive as window extra data, and the value is sent on
        /// OK.
        /// </summary>
        public class MoodIndex
        {
            public byte m_moodIndex;
        }
    }
}
