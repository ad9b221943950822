using System;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;

namespace Modules.UI
{
    /// <summary>
    /// Shows a baby's profile: name, sex, birth date, star sign, stage and intimacy. It also offers
    /// rename, forget and an intimacy-detail popup. Create passes the baby ID as extra data.
    /// OnShowWnd stores that ID and fills the labels through ResetWnd. Forget asks for confirmation
    /// first, then sends the request. On success it closes this window and refreshes the baby house
    /// window.
    /// </summary>
    public class UI_BabyDataWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private Transform m_root;
        [SerializeField]
        private GameObject m_btnClose;
        [SerializeField]
        private BackAndForthWindow m_anim;
        [SerializeField]
        private UILabel m_labelName;
        [SerializeField]
        private UILabel m_labelSex;
        [SerializeField]
        private UILabel m_labelBirthday;
        [SerializeField]
        private UILabel m_labelStar;
        [SerializeField]
        private UILabel m_labelStage;
        [SerializeField]
        private UILabel m_labelClose;
        [SerializeField]
        private GameObject m_btnChangeName;
        [SerializeField]
        private GameObject m_btnForget;
        [SerializeField]
        private UISprite m_spriteStar;
        [SerializeField]
        private GameObject m_btnCloseDetail;

        private uint m_babyID;
        /// <summary>
        /// The baby is looked up again on every access, so each read sees the client cache's
        /// current entry for m_babyID.
        /// </summary>
        private BabyInfo Baby { get { return CSingleton<ClientBaby>.Singleton.GetBabyByID(m_babyID); } }

        protected override UIFlag UIFlag { get { return UIFlag.ui_baby_data; } }

        public static void Create(uint babyID)
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_data, UIFlag.none, false, babyID, UIFlag.none);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_btnClose).onClick = delegate { Hide(); };
            UIEventListener.Get(m_btnChangeName).onClick = OnClickChangeName;
            UIEventListener.Get(m_btnForget).onClick = OnClickForget;
            UIEventListener.Get(m_btnCloseDetail).onClick = OnClickCloseDetail;
        }

        private void OnClickCloseDetail(UnityEngine.GameObject go)
        {
            UI_BabyCloseDetailWnd.Create();
        }

        private void Forget()
        {
            // A nonzero forget time means a forget is already pending, so a second request is
            // blocked.
            if (0 != Baby.m_nForgetTime)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("此宝宝已被遗忘"));
                return;
            }

            // On code 0 this window closes, a tip shows, and the baby house window is refreshed if
            // it is open. Any other code is shown as a localized message keyed by that number.
            CSingleton<ClientBaby>.Singleton.Forget(Baby.m_nID, true, (uint msgcode) =>
            {
                if (0 == msgcode)
                {
                    Close();
                    UIMessageMgr.ShowMessageTips(Localization.Get("遗忘成功"));

                    var wnd = UIManager.GetUIWnd(UIFlag.ui_baby_house) as UI_BabyHouseWnd;
                    if (wnd)
                    {
                        wnd.ResetWnd();
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgcode.ToString()));
                }
            });
        }

        private void OnClickForget(UnityEngine.GameObject go)
        {
            string tips = Localization.Get("宝宝被遗忘，{0}小时后才会消失，是否继续？（倒计时内，可随时取消遗忘操作）");
            // The hour count in the confirmation text comes from the first row of the baby
            // constant table.
            UInt32 hours = Config_t_baby_constant.Singleton.Array[0].f_ForgetTime;
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(tips, hours), Forget);
        }

        private void OnClickChangeName(UnityEngine.GameObject go)
        {
            UI_BabyFixNameWnd.Create(Baby);
        }

        private string GetStageName()
        {
            switch (Baby.m_nStage)
            {
                case 0: return Localization.Get("胚胎期");
                case 1: return Localization.Get("婴儿期");
                case 2: return Localization.Get("儿童期");
                // Only stages 0 to 2 have a label. Any other value throws, which aborts ResetWnd.
                default: throw new ArgumentException("Unexpected stage: " + Baby.m_nStage);
            }
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            m_babyID = (uint)wndData.ExData;
            base.OnShowWnd(wndData);
            m_root.localScale = new Vector3(0.1f, 0.1f);
            m_anim.Show();

            ResetWnd();
        }

        public void ResetWnd()
        {
            string name = Baby.m_strName;
            // Here m_nSex is read as the born sex: 0 shows the boy label and any other value shows
            // the girl label.
            string sex = (0 == Baby.m_nSex ? Localization.Get("男孩") : Localization.Get("女孩"));
            DateTime birthTime = CommonFunc.ConvertIntDateTime(Baby.m_nTime);
            // Date parts are not zero-padded, so month 3 shows as "3", not "03".
            string date = string.Format("{0}-{1}-{2}", birthTime.Year, birthTime.Month, birthTime.Day);
            var star = UI_BabyEmbryoWnd.GetBabyStar(birthTime);
            string starName = star.f_StarName;
            string stage = GetStageName();

            UInt32 roleintimacy;
            // TryGetValue leaves the value at 0 when an ID has no entry, so a missing player or
            // partner shows 0. The label then reads "player | partner", for example "12 | 0".
            Baby.m_mapIntimacy.TryGetValue(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID, out roleintimacy);
            UInt32 coupIntimacy;
            Baby.m_mapIntimacy.TryGetValue(CSingleton<ClientCouple>.Singleton.CoupleId, out coupIntimacy);
            string closeString = string.Format("{0} | {1}", roleintimacy, coupIntimacy);

            m_labelName.text = string.Format(Localization.Get("昵称：{0}"), name);
            m_labelSex.text = string.Format(Localization.Get("性别：{0}"), sex);
            m_labelBirthday.text = string.Format(Localization.Get("出生日期：{0}"), date);
            m_labelStar.text = string.Format(Localization.Get("星座：{0}"), starName);
            m_labelStage.text = string.Format(Localization.Get("阶段：{0}"), stage);
            m_labelClose.text = string.Format(Localization.Get("亲密度：{0}"), closeString);
            m_spriteStar.spriteName = "constellation/" + star.f_StarID;
        }

        public void Hide()
        {
            m_anim.Hide();
            m_anim.OnHide = Close;
        }
    }
}
