using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The chat window: a tab a kind of chat (all, world, private, group, ...), the lines of the tab
    /// in cells (the player's own, others', the system's), and the input that sends to the tab's
    /// channel; in the world tab with the horn chosen in the send-channel popup. The private tab
    /// lists the players talked to; the window opens on one when it is given a ChatParam, or on a
    /// tab when given an eChatTagType. The cells' symbols, stickers and bubble effects come from
    /// pools of the window.
    /// </summary>
    public class UI_ChatWnd : UIWndBase
    {
        [SerializeField] private GameObject m_BtnClose;
        [SerializeField] private GameObject m_BtnSend;
        [SerializeField] private GameObject m_BtnChannel;
        [SerializeField] private GameObject m_BtnSymbol;
        [SerializeField] private UIInput m_Input;
        /// <summary>One a tab; a check box's mIndex is its eChatTagType.</summary>
        [SerializeField] private UICheckBox[] m_Tags;
        [SerializeField] private GameObject m_PrefabSelf;
        [SerializeField] private GameObject m_PrefabOther;
        [SerializeField] private GameObject m_PrefabSystem;
        [SerializeField] private GameObject m_ChatRoot;
        [SerializeField] private GameObject m_PrefabSymbol;
        [SerializeField] private GameObject m_PrefabSticker;
        [SerializeField] private GameObject m_SymbolRoot;
        [SerializeField] private UI_SendChannel_Popups m_SendChannelPopups;
        [SerializeField] private UISprite m_SpritePopupsIcon;
        [SerializeField] private UILabel m_LabelChannel;
        [SerializeField] private GameObject m_PrefabPrivRole;
        [SerializeField] private UIGrid m_PrivRoleGrid;
        [SerializeField] private GameObject m_PrefabQuickReply;
        [SerializeField] private UIGrid m_QuickReplyGrid;
        /// <summary>The gap between two chat lines.</summary>
        [SerializeField] private float m_Spacing = 10f;

        /// <summary>The player the private tab talks to; 0 for none.</summary>
        public uint m_NowPrivRoleID;
        /// <summary>Whether the send-channel popup is open.</summary>
        public bool isOpenHorn;

        private eChatTagType m_CurTag = eChatTagType.Total;
        /// <summary>The horn a world line goes out with, as the popup's index.</summary>
        private int m_SendChannel;
        private List<UI_Cell_ChatInfo> m_Cells = new List<UI_Cell_ChatInfo>();
        private Dictionary<UI_Cell_ChatInfo.eChatCellType, Queue<UI_Cell_ChatInfo>> m_CellPools = new Dictionary<UI_Cell_ChatInfo.eChatCellType, Queue<UI_Cell_ChatInfo>>();
        private Queue<UI_Cell_ChatSymbol> m_SymbolPools = new Queue<UI_Cell_ChatSymbol>();
        private Queue<UI_Cell_ChatSticker> m_StickerPools = new Queue<UI_Cell_ChatSticker>();
        private Dictionary<Object, Queue<GameObject>> m_EffectPools = new Dictionary<Object, Queue<GameObject>>();
        private Dictionary<GameObject, Object> m_EffectPrefabs = new Dictionary<GameObject, Object>();
        private List<UI_Cell_PrivRole> m_PrivRoleCells = new List<UI_Cell_PrivRole>();
        private List<UI_Cell_quickReply> m_QuickReplyCells = new List<UI_Cell_quickReply>();

        /// <summary>The quick replies offered, by localization key.</summary>
        static readonly string[] QuickReplyKeys = { "Chat_QuickReply1", "Chat_QuickReply2", "Chat_QuickReply3", "Chat_QuickReply4" };

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_chat;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = go => Close();
            UIEventListener.Get(m_BtnSend).onClick = go => Send(m_Input.value, true);
            UIEventListener.Get(m_BtnChannel).onClick = OnClickBtnChannel;
            UIEventListener.Get(m_BtnSymbol).onClick = go => UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat_symbol, UIID, false, m_BtnSymbol.transform.position);
            m_Input.characterLimit = Config_t_system_config.Singleton.ChatCharLimit;
            for (int i = 0; i < m_Tags.Length; i++)
                m_Tags[i].onChange = OnTagChange;
            m_SendChannelPopups.InitOnAwake(this);
            for (int i = 0; i < QuickReplyKeys.Length; i++)
            {
                UI_Cell_quickReply cell = NGUITools.AddChild(m_QuickReplyGrid.gameObject, m_PrefabQuickReply).GetComponent<UI_Cell_quickReply>();
                cell.Init(this, Localization.Get(QuickReplyKeys[i]));
                m_QuickReplyCells.Add(cell);
            }
            m_QuickReplyGrid.Reposition();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<ChatInfo, bool>.AddListener("OnRefreshChat", OnRefreshChat);
            Messenger<string>.AddListener("AddSymbolName", AddToInput);
            Messenger<string>.AddListener("AddStickerName", AddToInput);
            Messenger<string>.AddListener("Str_ShowDynamicSticker", OnSendDynamicSticker);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<ChatInfo, bool>.RemoveListener("OnRefreshChat", OnRefreshChat);
            Messenger<string>.RemoveListener("AddSymbolName", AddToInput);
            Messenger<string>.RemoveListener("AddStickerName", AddToInput);
            Messenger<string>.RemoveListener("Str_ShowDynamicSticker", OnSendDynamicSticker);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ChatParam param = wndData.ExData as ChatParam;
            if (param != null)
            {
                CSingleton<ClientChat>.Singleton.AddPrivRole(param);
                m_NowPrivRoleID = param.m_RoleID;
                m_CurTag = eChatTagType.Private;
            }
            else if (wndData.ExData is eChatTagType)
            {
                m_CurTag = (eChatTagType)wndData.ExData;
            }
            for (int i = 0; i < m_Tags.Length; i++)
                m_Tags[i].Set(m_Tags[i].mIndex == (int)m_CurTag, false);
            m_SendChannelPopups.HideUI();
            RefreshPopupsIcon(false);
            Refresh();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            ClearCells();
        }

        private void OnTagChange(UICheckBox checkBox)
        {
            if (!checkBox.value || (eChatTagType)checkBox.mIndex == m_CurTag)
                return;
            m_CurTag = (eChatTagType)checkBox.mIndex;
            Refresh();
        }

        /// <summary>Shows the lines of the tab, or of the private partner in the private tab.</summary>
        private void Refresh()
        {
            ClearCells();
            RefreshPrivRoles();
            m_LabelChannel.text = ChatCommonDef.GetChannelName(SendChannel(), (HornType)m_SendChannel, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
            List<ChatInfo> list;
            if (m_CurTag == eChatTagType.Private)
            {
                PrivChatInfo priv = CSingleton<ClientChat>.Singleton.GetPrivRoleInfo().Find(p => p.m_RoleID == m_NowPrivRoleID);
                list = priv != null ? priv.m_ListChat : new List<ChatInfo>();
                if (priv != null)
                    priv.readCount = priv.m_ListChat.Count;
            }
            else
            {
                list = CSingleton<ClientChat>.Singleton.GetChatInfoByTag(m_CurTag);
            }
            for (int i = 0; i < list.Count; i++)
                AddCell(list[i]);
            Reposition();
        }

        private void RefreshPrivRoles()
        {
            List<PrivChatInfo> roles = m_CurTag == eChatTagType.Private ? CSingleton<ClientChat>.Singleton.GetPrivRoleInfo() : new List<PrivChatInfo>();
            if (m_NowPrivRoleID == 0 && roles.Count > 0)
                m_NowPrivRoleID = roles[roles.Count - 1].m_RoleID;
            for (int i = 0; i < roles.Count; i++)
            {
                if (i == m_PrivRoleCells.Count)
                    m_PrivRoleCells.Add(NGUITools.AddChild(m_PrivRoleGrid.gameObject, m_PrefabPrivRole).GetComponent<UI_Cell_PrivRole>());
                m_PrivRoleCells[i].Show(roles[i], this);
            }
            for (int i = roles.Count; i < m_PrivRoleCells.Count; i++)
                m_PrivRoleCells[i].Hide();
            m_PrivRoleGrid.Reposition();
        }

        /// <summary>A new line: shown when it belongs to the tab in view.</summary>
        private void OnRefreshChat(ChatInfo info, bool isNew)
        {
            bool inView = m_CurTag == eChatTagType.Private ? info.Channel == eChatChannel.Private : CSingleton<ClientChat>.Singleton.GetChatInfoByTag(m_CurTag).Contains(info);
            if (m_CurTag == eChatTagType.Private)
                RefreshPrivRoles();
            if (!inView)
                return;
            if (m_CurTag == eChatTagType.Private)
            {
                Refresh();
                return;
            }
            AddCell(info);
            Reposition();
        }

        private void AddCell(ChatInfo info)
        {
            UI_Cell_ChatInfo.eChatCellType type = info.SenderRoleID == 0 || info.Channel == eChatChannel.System ? UI_Cell_ChatInfo.eChatCellType.System
                : info.IsSenderSelf ? UI_Cell_ChatInfo.eChatCellType.Self : UI_Cell_ChatInfo.eChatCellType.Other;
            Queue<UI_Cell_ChatInfo> pool;
            UI_Cell_ChatInfo cell;
            if (m_CellPools.TryGetValue(type, out pool) && pool.Count > 0)
            {
                cell = pool.Dequeue();
            }
            else
            {
                GameObject prefab = type == UI_Cell_ChatInfo.eChatCellType.System ? m_PrefabSystem : type == UI_Cell_ChatInfo.eChatCellType.Self ? m_PrefabSelf : m_PrefabOther;
                cell = NGUITools.AddChild(m_ChatRoot, prefab).GetComponent<UI_Cell_ChatInfo>();
            }
            cell.Init(info, this);
            m_Cells.Add(cell);
        }

        /// <summary>Stacks the lines from the top down, each as high as its text.</summary>
        private void Reposition()
        {
            float y = 0f;
            for (int i = 0; i < m_Cells.Count; i++)
            {
                m_Cells[i].cachedTransform.localPosition = new Vector3(0f, y, 0f);
                y -= Mathf.Max(m_Cells[i].ObjBounds.size.y, m_Cells[i].LabelContentHeight) + m_Spacing;
            }
        }

        private void ClearCells()
        {
            for (int i = 0; i < m_Cells.Count; i++)
            {
                UI_Cell_ChatInfo cell = m_Cells[i];
                cell.HideUI();
                Queue<UI_Cell_ChatInfo> pool;
                if (!m_CellPools.TryGetValue(cell.ChatCellType, out pool))
                    m_CellPools[cell.ChatCellType] = pool = new Queue<UI_Cell_ChatInfo>();
                pool.Enqueue(cell);
            }
            m_Cells.Clear();
        }

        /// <summary>The channel the input sends to: the tab's.</summary>
        private eChatChannel SendChannel()
        {
            switch (m_CurTag)
            {
                case eChatTagType.Private: return eChatChannel.Private;
                case eChatTagType.Group: return eChatChannel.DanceGroup;
            }
            return eChatChannel.World;
        }

        private void Send(string content, bool fromInput)
        {
            if (string.IsNullOrEmpty(content))
                return;
            eChatChannel channel = SendChannel();
            if (channel == eChatChannel.Private)
            {
                if (m_NowPrivRoleID == 0)
                    return;
                CSingleton<ClientChat>.Singleton.CurrPrivRoleID = m_NowPrivRoleID;
            }
            CSingleton<ClientChat>.Singleton.SendChatContent(content, channel, channel == eChatChannel.World ? (HornType)m_SendChannel : HornType.NormalHorn, false, false);
            if (fromInput)
                m_Input.value = "";
        }

        public void QuickReplySend(string content)
        {
            Send(content, false);
        }

        private void AddToInput(string token)
        {
            m_Input.value += token;
        }

        /// <summary>An animated sticker goes out alone, as a line of its own.</summary>
        private void OnSendDynamicSticker(string token)
        {
            Send(token, false);
        }

        private void OnClickBtnChannel(GameObject go)
        {
            if (SendChannel() != eChatChannel.World)
                return;
            isOpenHorn = !isOpenHorn;
            if (isOpenHorn)
                m_SendChannelPopups.ShowUI(m_SendChannel);
            else
                m_SendChannelPopups.HideUI();
            RefreshPopupsIcon(isOpenHorn);
        }

        /// <summary>The arrow of the send-channel button, up while the popup is open.</summary>
        public void RefreshPopupsIcon(bool isOpen)
        {
            m_SpritePopupsIcon.spriteName = isOpen ? "chat_arrow_up" : "chat_arrow_down";
        }

        public void SetSendChannel(int index)
        {
            m_SendChannel = index;
            m_LabelChannel.text = ChatCommonDef.GetChannelName(SendChannel(), (HornType)m_SendChannel, CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID);
        }

        public bool IsSelected(uint roleID)
        {
            return m_NowPrivRoleID == roleID;
        }

        public void OnClickPrivChatRole(uint roleID)
        {
            if (m_NowPrivRoleID == roleID)
                return;
            m_NowPrivRoleID = roleID;
            Refresh();
        }

        public void OnClickPrivChatClose(uint roleID)
        {
            CSingleton<ClientChat>.Singleton.RemovePrivRole(roleID);
            if (m_NowPrivRoleID == roleID)
                m_NowPrivRoleID = 0;
            Refresh();
        }

        public void OnClickCellShowPlayerBoard(uint roleID, string chatContent)
        {
            UI_Chat_PlayerBoardWnd.CreateUI(roleID, UIID, chatContent);
        }

        public UI_Cell_ChatSymbol GetSymbolCell()
        {
            if (m_SymbolPools.Count > 0)
                return m_SymbolPools.Dequeue();
            return NGUITools.AddChild(m_SymbolRoot, m_PrefabSymbol).GetComponent<UI_Cell_ChatSymbol>();
        }

        public void RecycleSymbolCell(UI_Cell_ChatSymbol cell)
        {
            cell.cachedTransform.parent = m_SymbolRoot.transform;
            cell.cachedTransform.localPosition = Vector3.zero;
            m_SymbolPools.Enqueue(cell);
        }

        public UI_Cell_ChatSticker GetStickerCell()
        {
            if (m_StickerPools.Count > 0)
                return m_StickerPools.Dequeue();
            return NGUITools.AddChild(m_SymbolRoot, m_PrefabSticker).GetComponent<UI_Cell_ChatSticker>();
        }

        public void RecycleStickerCell(UI_Cell_ChatSticker cell)
        {
            cell.cachedTransform.parent = m_SymbolRoot.transform;
            cell.cachedTransform.localPosition = Vector3.zero;
            m_StickerPools.Enqueue(cell);
        }

        /// <summary>A copy of the bubble effect, from the pool of that effect.</summary>
        public GameObject GetEffectCell(EffectAssetItem effect)
        {
            Queue<GameObject> pool;
            GameObject obj = m_EffectPools.TryGetValue(effect.Prefab, out pool) && pool.Count > 0 ? pool.Dequeue() : Object.Instantiate(effect.Prefab) as GameObject;
            m_EffectPrefabs[obj] = effect.Prefab;
            return obj;
        }

        public void RecycleEffectCell(GameObject obj)
        {
            Object prefab;
            if (!m_EffectPrefabs.TryGetValue(obj, out prefab))
                return;
            obj.transform.parent = m_SymbolRoot.transform;
            Queue<GameObject> pool;
            if (!m_EffectPools.TryGetValue(prefab, out pool))
                m_EffectPools[prefab] = pool = new Queue<GameObject>();
            pool.Enqueue(obj);
        }
    }
}
