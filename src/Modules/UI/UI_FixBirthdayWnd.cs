/*
 * A birthday picker window opened over the personal info window. OnShowWnd takes the current month
 * and day from the BirthdayDate passed as extra data and sets both scroll wheels to them. OK reads
 * the wheels' month and day, sends a change message only if the result differs from the stored
 * birthday, and closes. The year is fixed at 2000.
 */
using System;
using UnityEngine;
using UnityGMClient.Network;
using ClientData;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_FixBirthdayWnd : UIWndBase
    {
        [SerializeField]
        private UITextureEx m_bg;
        [SerializeField]
        private UISprite m_CloseBtn;
        [SerializeField]
        private UIWrapContentDay_New m_ContentDay;
        [SerializeField]
        private UIWrapContentMonth_New m_ContentMonth;
        [SerializeField]
        private UISprite m_OkBtn;
        [SerializeField]
        private UILabel m_CenterMonth;
        [SerializeField]
        private UILabel m_CenterDay;
        private UI_PersonalInfoNewWnd.BirthdayDate date;
        /// <summary>
        /// Matches one or two digits at the start of a string; it is exposed through GetPattern.
        /// </summary>
        private const string m_Pattern = @"^[0-9]{1,2}";
        public string GetPattern
        {
            get
            {
                return m_Pattern;
            }
        }
        public static void Create(object exData)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_fix_birthday, UIFlag.none, false, exData, UIFlag.none);
        }
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_fix_birthday;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_bg.SetMainTexture("CommonTex/", "panel_bg_new");
            UIEventListener.Get(m_CloseBtn.gameObject).onClick = OnCloseClick;
            UIEventListener.Get(m_OkBtn.gameObject).onClick = OnOkClick;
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
                // ExData is expected to be a BirthdayDate; each wheel receives both the month and
                // the day.
                date = wndData.ExData as UI_PersonalInfoNewWnd.BirthdayDate;

                m_ContentMonth.ShowMonth(date.m_Month, date.m_Day);
                m_ContentDay.ShowDay(date.m_Month, date.m_Day);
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
            string year = "2000";
            int month = m_ContentMonth.month;
            int day = m_ContentDay.day;
            // Builds the comparison key with a zero-padded month and day. For example, month 3 and
            // day 7 give 20000307, which is checked against RoleInfo.Birthday.
            string nowBirthday =
            string.Format("{0}{1:D2}{2:D2}", year, month, day);
            string old = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.Birthday;

            if (!string.IsNullOrEmpty(nowBirthday)
                    && !nowBirthday.Equals(old))
            {
                GameMsg_C2S_ChangeBirthday msg = new
                        GameMsg_C2S_ChangeBirthday();
                msg.m_szYear = year;
                // The message carries unpadded text, for example "3" and "7", unlike the
                // comparison key above.
                msg.m_szMonth = month.ToString();
                msg.m_szDay = day.ToString();
                UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.SendMsgChangeBirthday(msg);
            }

            // The window closes whether or not a message was sent.
            Close();
        }
    }
}
