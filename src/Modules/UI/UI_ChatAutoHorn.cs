/*
 * Drives the automatic horn broadcast window. The player picks a horn type from a popup and enters
 * content and a repeat count; OK validates them, asks for confirmation, and hands the job to
 * ClientChat.StartAutoSpeech. The selected type is held as an index into m_HornNames that is also
 * cast to HornType, and UpdateHornType derives the horn item ID and owned count from it. Symbol
 * and sticker names broadcast by the cell classes are appended to the input. Messenger events also
 * replace the content or refresh the owned count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{

    public class UI_ChatAutoHorn : UIWndBase
    {
        [SerializeField]
        GameObject m_BtnClose;
        [SerializeField]
        GameObject m_BtnVoice;
        [SerializeField]
        GameObject m_BtnSymbol;
        [SerializeField]
        GameObject m_BtnOK;
        [SerializeField]
        GameObject m_BtnCancel;
        [SerializeField]
        GameObject m_BtnChooseHorn;
        [SerializeField]
        UIInput m_InputContent;
        [SerializeField]
        UIInput m_InputSendCount;
        [SerializeField]
        UILabel m_LabelLeftCount;
        [SerializeField]
        UILabel m_LabelHorn;

        [SerializeField]
        UI_AutoHorn_Popups m_HornPopups;

        [SerializeField]
        UILabel m_LblInputSendContent;


        /// <summary>
        /// Order must match HornType, because m_SelectHornNum indexes this list and is also cast to
        /// HornType. The fourth entry exists only when ClientMaster had MasterInfo at awake, so
        /// index 3 is out of range otherwise.
        /// </summary>
        public List<string> m_HornNames = new List<string>();

		private int m_SelectHornNum;
        /// <summary>
        /// Length at which the confirmation prompt cuts the content: "abcdefghijkl" becomes
        /// "abcdefghij...". The full text is still what gets sent.
        /// </summary>
        private int m_MaxTipsLength = 10;

		private uint m_LeftHornCount;
        private uint m_SelectHornID;
        private uint m_SendNum;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_chat_auto_horn;
        }

        public override  void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            m_InputContent.characterLimit = Config_t_system_config.Singleton.ChatCharLimit;

            UIEventListener.Get(m_BtnClose).onClick = OnClickBtnClose;
            UIEventListener.Get(m_BtnSymbol).onClick = OnClickBtnSymbol;
            UIEventListener.Get(m_BtnChooseHorn).onClick = OnClickBtnChooseHorn;
            UIEventListener.Get(m_BtnVoice).onPress = OnPressBtnVoice;
            UIEventListener.Get(m_BtnOK).onClick = OnClickBtnOK;
            UIEventListener.Get(m_BtnCancel).onClick = OnClickBtnCancel;
            EventDelegate.Set(m_InputSendCount.onChange, OnChangeBySendCount);

            m_HornNames.Add(Localization.Get("Chat_SmallHorn"));
            m_HornNames.Add(Localization.Get("Chat_BigHorn"));
            m_HornNames.Add(Localization.Get("Chat_GroupHorn"));
            if(CSingleton<ClientMaster>.Singleton.MasterInfo != null)
            {
                m_HornNames.Add(Localization.Get("师门招募喇叭"));
            }
            m_HornPopups.InitOnAwake(this);
        }

        /// <summary>
        /// Listeners added here must match RemoveMessage one for one, so the window stops reacting
        /// once it is unregistered.
        /// </summary>
        public override void RegisterMessage()
        {
            base.RegisterMessage();

            Messenger<string>.AddListener("AddSymbolName", OnAddSymbol);
            Messenger<string>.AddListener("AddStickerName", OnAddSticker);
            Messenger<string>.AddListener("Str_RefreshAutoHornVoiceMsg", RefreshInputContent);
            Messenger.AddListener("Str_RefreshAutoHornCount", UpdateHornType);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();

            Messenger<string>.RemoveListener("AddSymbolName", OnAddSymbol);
            Messenger<string>.RemoveListener("AddStickerName", OnAddSticker);
            Messenger<string>.RemoveListener("Str_RefreshAutoHornVoiceMsg", RefreshInputContent);
            Messenger.RemoveListener("Str_RefreshAutoHornCount", UpdateHornType);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            //选中某玩家 自动设置输入框文本
            string sendContent = wndData.ExData as string;
            if (!string.IsNullOrEmpty(sendContent))
            {
                m_InputContent.value = sendContent;
            }
            else
            {
                m_LblInputSendContent.text = Localization.Get("Chat_InputSendContent");
                // Without preset text, a paused auto speech restores its content and horn type;
                // otherwise the previous selection stays.
                if (CSingleton<ClientChat>.Singleton.CurrentState == AutoSpeechState.Pause)
                {
                    m_InputContent.value = CSingleton<ClientChat>.Singleton.AutoSpeechContent;
                    m_SelectHornNum = (int)CSingleton<ClientChat>.Singleton.CurrentHornType;
                }
            }

            UpdateHornType();
            m_HornPopups.HideUI();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Resets the repeat count so the next opening starts from one.
            m_InputSendCount.value = "1";
        }

        void UpdateHornType()
        {
            // Refreshes the label, horn item ID and owned count for the current index;
            // OnClickBtnOK compares against this cached m_LeftHornCount.
            m_LabelHorn.text = string.Format("[b]{0}[-]", m_HornNames[m_SelectHornNum]);
            m_SelectHornID = ChatCommonDef.GetHornID((HornType)m_SelectHornNum);
            m_LeftHornCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(m_SelectHornID);
            m_LabelLeftCount.text = string.Format(Localization.Get("[000000]剩余 [f3a433]{0}[-] 个"), m_LeftHornCount);
        }

        void OnClickBtnClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }

        void OnClickBtnSymbol(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat_symbol, UIID, false, m_BtnSymbol.transform.position);
        }

        void OnPressBtnVoice(GameObject go, bool isPress)
        {
        }

        void OnClickBtnChooseHorn(GameObject go)
        {
            m_HornPopups.ShowUI(m_SelectHornNum);
        }

        void OnClickBtnOK(GameObject go)
        {
            // Checks run in this order, and each failure returns early: ReportTips, empty content,
            // dance-group membership for group horns, a count of at least one, and enough owned
            // horns. Only then is confirmation shown.
            if (CSingleton<ClientChat>.Singleton.ReportTips(eChatChannel.World, (byte)m_SelectHornNum))
                return;

            //先检测内容
            string inputContent = m_InputContent.value;
            if (string.IsNullOrEmpty(inputContent))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("Custom.36"));
                return;
            }

            if ((HornType)m_SelectHornNum == HornType.Horn_Group)
            {
                if (!CSingleton<ClientDanceRegiment>.Singleton.IsJoinDanceGroup)
                {
                    UIMessageMgr.ShowMessageTipsById("Chat_JoinInDanceGroup");
                    return;
                }
            }

            //检测发送次数
            int sendCount = 0;
            // A non-numeric or out-of-range entry leaves sendCount at 0, which the next check
            // rejects.
            int.TryParse(m_InputSendCount.value, out sendCount);
            if (sendCount < 1)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("AutoChat_EffectDigit"));
                return;
            }

            // Stored before the shortage check so the buy callback can compute how many horns are
            // missing.
            m_SendNum = (uint)sendCount;
            if (sendCount > m_LeftHornCount)
            {
                UIMessageMgr.ShowMessageBoxOKCancel(
                    string.Format(Localization.Get("AutoChat_HornNotEnough"), m_HornNames[m_SelectHornNum], sendCount),
                    OnMsgCallbackOK_BuyHorn);
                return;
            }

            if (inputContent.Length > m_MaxTipsLength)
            {
                inputContent = inputContent.Substring(0, m_MaxTipsLength) + "...";
            }

            UIMessageMgr.ShowMessageBoxOKCancel(
                string.Format(Localization.Get("AutoChat_ConfirmTips"),
                       inputContent, m_SendNum.ToString()),
                OnMsgCallbackOk_AutoChat);
        }

        void OnMsgCallbackOK_BuyHorn()
        {
            //弹出快速购买 然后回到这里
            UI_QuickBuyWnd.QuickBuyExData itemData = new UI_QuickBuyWnd.QuickBuyExData();
            itemData.buyID = m_SelectHornID;
            // Reached only when the count exceeded the owned number, so this cannot wrap. For
            // example, 15 wanted with 4 owned buys 11, capped at 9999.
            uint buyCount = m_SendNum - m_LeftHornCount;
            itemData.buyCount = buyCount > 9999 ? 9999 : buyCount;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, UIID, itemData);
        }

        void OnMsgCallbackOk_AutoChat()
        {
            // Sends the full input value, not the shortened prompt text.
            CSingleton<ClientChat>.Singleton.StartAutoSpeech(m_InputContent.value, (int)m_SendNum, (HornType)m_SelectHornNum);
            UIManager.HideUIWnd(UIID);
        }
        void OnClickBtnCancel(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
        void OnChangeBySendCount()
        {
        }

        void OnAddSymbol(string symbolName)
        {
            // Names are appended whole or not at all; one that would pass the character limit is
            // dropped without notice.
            if ((m_InputContent.value.Length + symbolName.Length) <= m_InputContent.characterLimit)
            {
                m_InputContent.value = m_InputContent.value + symbolName;
            }
        }

        void OnAddSticker(string stickerName)
        {
            if ((m_InputContent.value.Length + stickerName.Length) <= m_InputContent.characterLimit)
            {
                m_InputContent.value = m_InputContent.value + stickerName;
            }
        }

        /// <summary>
        /// Re-reads horn data only when the index actually changes.
        /// </summary>
        public void SetSendChannel(int index)
        {
            if (!m_SelectHornNum.Equals(index))
            {
                m_SelectHornNum = index;
                UpdateHornType();
            }
        }

        void RefreshInputContent(string content)
        {
            m_InputContent.value = content;
        }
    }
}
