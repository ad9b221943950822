/*
 * Lets the player pick which casual battle modes to queue for and starts matching with that
 * selection. The chosen modes live in the ClientCasualBattle singleton, not in this window.
 * OnShowWnd calls InitMode and then paints each slot from ContainsMode. Each click on a mode
 * texture goes through AddMode before the slot and the start button are repainted from that same
 * state. Slot index i stands for mode number i + 1, and the start button sends the singleton's
 * current mode list.
 */
using System.Text;
using ClientData;
using ClientMsgHandler;
using Common;
using Common.Messenger;
using GameMessage.Protocol.GameServerProtocol;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_CasualBattleModeWnd : UIWndBase
    {
        [SerializeField]
        private GameObject m_BtnBack;
        [SerializeField]
        private GameObject m_BtnStart;
        [SerializeField]
        private UISprite m_SpriteStart;
        [SerializeField]
        private BoxCollider m_BtnStartColl;
        [SerializeField]
        private UITexture[] m_TexMode;
        [SerializeField]
        private UIToggle[] m_Toggles;

        /// <summary>
        /// One loaded background per mode slot, indexed like m_TexMode and m_Toggles, so no more
        /// than four mode textures can be used.
        /// </summary>
        private ImageAssetItem[] m_ModeAsset = new ImageAssetItem[4];
        /// <summary>
        /// Pattern for the background name: the placeholder gets the mode's enum value, and
        /// RefreshModeAsset then adds a selection suffix.
        /// </summary>
        private string m_ModeBgName = "bg_{0}";

        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_casual_battle_mode;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnBack).onClick = OnClickBack;
            UIEventListener.Get(m_BtnStart).onClick = OnClickStart;
            // Every mode texture shares one click handler, which tells the slots apart by the
            // GameObject's name.
            for (int i = 0, iMax = m_TexMode.Length; i < iMax; i++)
            {
                UIEventListener.Get(m_TexMode[i].gameObject).onClick = OnClickMode;
            }
            SafeArea.AddComponent(this.transform.Find("Panel15/Sprite_back"), ESafeArea.Left, null, true, ESafeAreaOffset.ThirdFourth);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_PVP_StartMatchRes>.AddListener(ClientCasualBattle.str_CallStartMatchRes, CallStartMatchRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_PVP_StartMatchRes>.RemoveListener(ClientCasualBattle.str_CallStartMatchRes, CallStartMatchRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Called before the loop so every ContainsMode query below sees the mode set as
            // InitMode leaves it.
            CSingleton<ClientCasualBattle>.Singleton.InitMode();
            for (int i = 0, iMax = m_TexMode.Length; i < iMax; i++)
            {
                bool bContains = CSingleton<ClientCasualBattle>.Singleton.ContainsMode((byte)(i + 1));
                // Selected slots are raised: slot i sits at x = 262 * i, with y 33 when its mode
                // is chosen and 0 otherwise, e.g. slot 2 selected gives (524, 33).
                m_TexMode[i].transform.localPosition = bContains ? new Vector3(262.0f * i, 33.0f) : new Vector3(262.0f * i, 0.0f);
                RefreshModeAsset(bContains, i);
            }
            RefreshBtn();
        }

        /// <summary>
        /// Replaces the background of one slot: any previous image item is destroyed first, then
        /// the texture for the selected or unselected look is loaded, and the slot's toggle is set
        /// to match.
        /// </summary>
        private void RefreshModeAsset(bool contains, int index)
        {
            if (m_ModeAsset[index] != null)
            {
                m_ModeAsset[index].Destroy();
                m_ModeAsset[index] = null;
            }
            StringBuilder sbBgName = new StringBuilder();
            // AppendFormat writes the enum's name for a defined value (its number otherwise), so
            // index + 1 picks the mode name; strName holds that bare name without a suffix.
            string strName = sbBgName.AppendFormat(m_ModeBgName, (Dance.eDanceGameMode)(index + 1)).ToString();
            // The same builder is extended, so the loaded name is the formatted base plus _01 when
            // selected or _02 when not.
            string strBgName = contains ? sbBgName.Append("_01").ToString() : sbBgName.Append("_02").ToString();
            m_ModeAsset[index] = new ImageAssetItem("CasualBattle/", strBgName);
            // The callback reads m_ModeAsset[index] when it runs, so it assigns whatever item
            // occupies the slot at that moment.
            m_ModeAsset[index].Load(delegate ()
            {
                m_TexMode[index].mainTexture = m_ModeAsset[index].TexObject;
            });
            m_Toggles[index].value = contains;
        }

        public override void OnHideWnd()
        {
            // Releases the image items loaded by RefreshModeAsset, slot by slot, before the base
            // hide logic runs.
            for (int i = 0, iMax = m_TexMode.Length; i < iMax; i++)
            {
                m_ModeAsset[i].Destroy();
                m_ModeAsset[i] = null;
            }
            base.OnHideWnd();
        }

        private void OnClickBack(GameObject go)
        {
            UIManager.ShowUISync(base.PreUIID, UIFlag.none, null, base.UIID);
        }

        private void OnClickStart(GameObject go)
        {
            CSingleton<ClientCasualBattle>.Singleton.SendMsgPVPStartMatch(CSingleton<ClientCasualBattle>.Singleton.GetModes());
        }

        private void OnClickMode(GameObject go)
        {
            // The clicked texture's GameObject name must be its zero-based slot index written as
            // digits; byte.Parse throws on anything else.
            byte index = byte.Parse(go.name);
            CSingleton<ClientCasualBattle>.Singleton.AddMode((byte)(index + 1));
            // State is read back after AddMode rather than assumed, so the slot's height,
            // background and toggle follow whatever ClientCasualBattle now reports.
            bool bContains = CSingleton<ClientCasualBattle>.Singleton.ContainsMode((byte)(index + 1));
            go.transform.localPosition = bContains ? new Vector3(262.0f * index, 33.0f) : new Vector3(262.0f * index, 0.0f);
            RefreshModeAsset(bContains, index);
            RefreshBtn();
        }

        private void RefreshBtn()
        {
            // Start is only clickable with at least one mode chosen; with none, its sprite turns
            // black and its collider is disabled.
            bool bSelected = CSingleton<ClientCasualBattle>.Singleton.GetModes().Count > 0;
            m_SpriteStart.color = bSelected ? Color.white : Color.black;
            m_BtnStartColl.enabled = bSelected;
        }

        private void CallStartMatchRes(GameMsg_S2C_PVP_StartMatchRes msg)
        {
            // Code 0 needs nothing here; any other code is shown as a tip looked up by that id.
            if (msg.m_nMsgCode != 0)
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
        }
    }
}
