/*
 * A popup for writing one diary entry. It shows the posts remaining today and a character count in
 * which Chinese characters weigh two half-units, and it replaces sensitive words in the text. OK
 * checks the remaining count and non-empty text, then either opens the tips window or goes
 * straight to OnTipsRes, which sends the publish request. The server's answer arrives in
 * OnPublishRes, which posts the filtered text; on success it broadcasts "OnPostCoupleDiarySuc",
 * which UI_LoverDiaryWnd handles by reloading its list.
 */
using System;
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    // Token: 0x02000A50 RID: 2640
    public sealed class UI_LoverDiaryWritingWnd : UI_PopupWnd
    {
        // Token: 0x0600417D RID: 16765 RVA: 0x00017BAD File Offset: 0x00015DAD
        public static void CreateWnd()
        {
            UIManager.ShowUISync(UIFlag.ui_lover_diary, UIFlag.ui_lover_diary_writing, UIFlag.none, false, null, UIFlag.none);
        }

        // Token: 0x0600417E RID: 16766 RVA: 0x00017BBE File Offset: 0x00015DBE
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_lover_diary_writing;
        }

        // Token: 0x0600417F RID: 16767 RVA: 0x00017BC7 File Offset: 0x00015DC7
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool>.AddListener("OnCoupleDiaryTipsRes", new Callback<bool>(this.OnTipsRes));
            Messenger<uint>.AddListener(ClientCouple.str_CouplePublishRes, new Callback<uint>(this.OnPublishRes));
        }

        // Token: 0x06004180 RID: 16768 RVA: 0x00017BF7 File Offset: 0x00015DF7
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            EventDelegate.Add(this.inputContent.onChange, new EventDelegate.Callback(this.OnChangeInput));
            EventDelegate.Add(this.inputContent.onSubmit, new EventDelegate.Callback(this.OnSubmitInput));
        }

        // Token: 0x06004181 RID: 16769 RVA: 0x00017C33 File Offset: 0x00015E33
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool>.RemoveListener("OnCoupleDiaryTipsRes", new Callback<bool>(this.OnTipsRes));
            Messenger<uint>.RemoveListener(ClientCouple.str_CouplePublishRes, new Callback<uint>(this.OnPublishRes));
        }

        // Token: 0x06004182 RID: 16770 RVA: 0x0018621C File Offset: 0x0018441C
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            this.leftCount = 0u;
            // Only the first config row is used. The comparison keeps the unsigned subtraction
            // from wrapping: a frequency of 3 with 1 post gives 2, and 4 posts leaves leftCount at
            // 0.
            if (Config_t_lovers_diary.Singleton.Array[0].f_Frequency >= CSingleton<ClientCouple>.Singleton.PublishCount)
            {
                this.leftCount = Config_t_lovers_diary.Singleton.Array[0].f_Frequency - CSingleton<ClientCouple>.Singleton.PublishCount;
            }
            this.lblLeftCount.text = this.leftCount.ToString();
            this.lblLeftCount.color = ((this.leftCount == 0u) ? new Color32(byte.MaxValue, 0, 0, byte.MaxValue) : new Color32(50, 50, 50, byte.MaxValue));
            this.lblCharCount.text = string.Format("{0}/{1}", 0, this.maxChar);
        }

        // Token: 0x06004183 RID: 16771 RVA: 0x0000E01E File Offset: 0x0000C21E
        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        // Token: 0x06004184 RID: 16772 RVA: 0x001862FC File Offset: 0x001844FC
        private void OnChangeInput()
        {
            // The input is first cut with GetStringByLength to maxChar*2. The count then adds 2
            // per Chinese character and 1 for anything else and shows half of it, rounded down;
            // for example, "ab" plus two Chinese characters gives 6, shown as 3/30.
            this.inputContent.value = CommonFunc.GetStringByLength(this.inputContent.value, this.maxChar * 2);
            string content = this.inputContent.value;
            int len = 0;
            for (int i = 0; i < content.Length; i++)
            {
                if (CommonFunc.HasChinese(content[i].ToString()))
                {
                    len += 2;
                }
                else
                {
                    len++;
                }
            }
            this.lblCharCount.text = string.Format("{0}/{1}", Mathf.Floor(len * 0.5f), this.maxChar);
        }

        // Token: 0x06004185 RID: 16773 RVA: 0x0018639C File Offset: 0x0018459C
        private void OnSubmitInput()
        {
            string content = this.inputContent.value;
            string sensitive = string.Empty;
            // When sensitive words are found, the filtered text written back through ref replaces
            // the input.
            if (FilterSensitiveWords.IsContainSensitiveWords(ref content, out sensitive))
            {
                this.inputContent.value = content;
            }
        }

        // Token: 0x06004186 RID: 16774 RVA: 0x00017C6A File Offset: 0x00015E6A
        protected override void OnClickBtnOk(GameObject go)
        {
            // With no posts left a tip is shown; empty input does nothing and gives no message.
            if (this.leftCount == 0u)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("当日已无剩余记录次数"));
                return;
            }
            if (!string.IsNullOrEmpty(this.inputContent.value))
            {
                if (CSingleton<ClientSetting>.Singleton.IsOpenLoverDiaryTips())
                {
                    UI_LoverDiaryTipsWnd.CreateWnd();
                    return;
                }
                this.OnTipsRes(true);
            }
        }

        // Token: 0x06004187 RID: 16775 RVA: 0x00017CA6 File Offset: 0x00015EA6
        private void OnTipsRes(bool isOK)
        {
            // This only asks the server for permission to publish; the text itself is sent later,
            // in OnPublishRes, once the server replies with code 0.
            if (isOK)
            {
                CSingleton<ClientCouple>.Singleton.SendMsgCouplePublish();
            }
        }

        // Token: 0x06004188 RID: 16776 RVA: 0x00186318 File Offset: 0x00184518
        private void OnPublishRes(uint msgCode)
        {
            // A non-zero code shows the localized error and closes the popup without posting.
            if (msgCode != 0u)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(msgCode.ToString()), null, null);
                UIManager.HideUIWnd(this.UIID);
                return;
            }
            // The text is filtered again here because the input may have been edited after the
            // last submit.
            string content = this.inputContent.value;
            string sensitive = string.Empty;
            if (FilterSensitiveWords.IsContainSensitiveWords(ref content, out sensitive))
            {
                this.inputContent.value = content;
            }
            // The window hides whatever the post result, and only a success broadcasts the reload
            // event.
            CSingleton<ClientCouple>.Singleton.PostOneLoverDiary(content, delegate(string res)
            {
                if (string.IsNullOrEmpty(res))
                {
                    Messenger.Broadcast("OnPostCoupleDiarySuc");
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("日记提交失败"), null, null);
                }
                UIManager.HideUIWnd(this.UIID);
            });
        }

        // Token: 0x04004436 RID: 17462
        [SerializeField]
        private UILabel lblLeftCount;

        // Token: 0x04004437 RID: 17463
        [SerializeField]
        private UILabel lblCharCount;

        // Token: 0x04004438 RID: 17464
        [SerializeField]
        private UIInput inputContent;

        // Token: 0x04004439 RID: 17465
        private uint leftCount;

        // Token: 0x0400443A RID: 17466
        private int maxChar = 30;
    }
}
