/*
 * Team lobby for casual PVP, laid out for single or double play according to the bool passed as
 * the window's ExData. OnShowWnd loads the backgrounds, fills the head slots from
 * ClientCasualBattle and opens chat. OnReadShow then starts a coroutine that renders either the
 * player's own model or, for a team of two in double mode, a couple animation. Team messages drive
 * the rest: updates refresh the slots or move to the wait window, successful leave or dissolve
 * responses return to the previous window, and a match success opens music selection.
 */
using ClientData;
using Common;
using Common.Messenger;
using GameMessage.Protocol.GameServerProtocol;
using NewPlayer;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 休闲对战
    /// </summary>
    public class UI_CasualBattleRoleWnd : UIWndBase
    {
        [SerializeField]
        private UITexture m_TextureBg;
        [SerializeField]
        private UITexture m_TextureBgDouble;
        [SerializeField]
        private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField]
        private GameObject m_BtnBack;
        [SerializeField]
        private UISprite m_BtnStart;
        [SerializeField]
        private GameObject m_BtnGift;
        /// <summary>
        /// Render size handed to CreateRoleCamera for the displayed character, in both the single
        /// and the couple path.
        /// </summary>
        [SerializeField]
        private int m_Width = 900;
        [SerializeField]
        private int m_Height = 600;
        [SerializeField]
        private GameObject m_Single;
        [SerializeField]
        private GameObject m_Double;
        [SerializeField]
        private UISprite m_SpriteTitle;
        [SerializeField]
        private GameObject m_SingleTips;
        [SerializeField]
        private GameObject m_DoubleTips;
        [SerializeField]
        private GameObject[] m_SingleHead;
        [SerializeField]
        private GameObject[] m_SingleHeadAdd;
        [SerializeField]
        private UI_PlayerHead[] m_SingleHeadInfo;
        [SerializeField]
        private GameObject[] m_DoubleHead;
        [SerializeField]
        private GameObject[] m_DoubleHeadAdd;
        [SerializeField]
        private UI_PlayerHead[] m_DoubleHeadInfo;

        private ImageAssetItem m_BgAsset;
        private ImageAssetItem m_BgDoubleAsset;
        private UIPlayer m_selfCharacter;
        private AnimationCouple m_animCouple;
        /// <summary>
        /// Layout taken from ExData in OnShowWnd; it must be set before OnReadShow starts the
        /// render coroutine, which reads it.
        /// </summary>
        private bool m_IsSingle = false;
        /// <summary>
        /// Which render path the last coroutine run took (true for one model); UpdateTeamInfo
        /// compares it with the current team to decide whether to render again.
        /// </summary>
        private bool m_RenderSingle = false;

        protected override void SetWndFlag()
        {
            base.m_UIID = UIFlag.ui_casual_battle_role;
        }

        /// <summary>
        /// OnShowWnd casts wndData.ExData to bool, so the window must be opened with a bool
        /// payload; here it is pVPType == EPVPType_Single.
        /// </summary>
        public static void CreateView(EPVPType pVPType, UIFlag preID = UIFlag.none, UIFlag hideID = UIFlag.none)
        {
            UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_casual_battle_role, preID, false, pVPType == EPVPType.EPVPType_Single, hideID);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnBack).onClick = OnClickBack;
            UIEventListener.Get(m_BtnStart.gameObject).onClick = OnClickStart;
            UIEventListener.Get(m_BtnGift).onClick = OnClickGift;
            SafeArea.AddComponent(this.transform.Find("Panel10/Anchor_TL"), ESafeArea.Left, null, false);
        }


        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<GameMsg_S2C_PVP_LeaveTeamRes>.AddListener(ClientCasualBattle.str_CallLevelTeamRes, CallLevelTeamRes);
            Messenger.AddListener(ClientCasualBattle.str_UpdatePVPTeamInfo, UpdateTeamInfo);
            Messenger.AddListener(ClientCasualBattle.str_CallLeaveTeamInfo, LeavePVPTeamInfo);
            Messenger<GameMsg_S2C_PVP_DissRoomRes>.AddListener(ClientCasualBattle.str_CallDissRoomRes, DissRoomRes);
            Messenger.AddListener(ClientCasualBattle.str_CallMatchSucRes, CallMatchSucRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<GameMsg_S2C_PVP_LeaveTeamRes>.RemoveListener(ClientCasualBattle.str_CallLevelTeamRes, CallLevelTeamRes);
            Messenger.RemoveListener(ClientCasualBattle.str_UpdatePVPTeamInfo, UpdateTeamInfo);
            Messenger.RemoveListener(ClientCasualBattle.str_CallLeaveTeamInfo, LeavePVPTeamInfo);
            Messenger<GameMsg_S2C_PVP_DissRoomRes>.RemoveListener(ClientCasualBattle.str_CallDissRoomRes, DissRoomRes);
            Messenger.RemoveListener(ClientCasualBattle.str_CallMatchSucRes, CallMatchSucRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // A null or non-bool ExData throws here during the unboxing cast.
            m_IsSingle = (bool)wndData.ExData;
            m_BgAsset = new ImageAssetItem("CasualBattle/", "bg_casual_battle");
            m_BgAsset.Load(delegate ()
            {
                m_TextureBg.mainTexture = m_BgAsset.TexObject;
            });
            // The double background is loaded only for the double layout, which is why OnHideWnd
            // null-checks it.
            if (!m_IsSingle)
            {
                m_BgDoubleAsset = new ImageAssetItem("CasualBattle/", "bg_double");
                m_BgDoubleAsset.Load(delegate ()
                {
                    m_TextureBgDouble.mainTexture = m_BgDoubleAsset.TexObject;
                });
            }
            m_Single.SetActive(m_IsSingle);
            m_Double.SetActive(!m_IsSingle);
            m_SingleTips.SetActive(m_IsSingle);
            m_DoubleTips.SetActive(!m_IsSingle);
            m_SpriteTitle.spriteName = m_IsSingle ? "title_single" : "title_double";
            RefreshPlayer();

            // Chat is opened alongside the lobby; CloseView hides it again when the lobby is left.
            UI_Chat_Ctrl.CreateView(null);
        }

        /// <summary>
        /// Fills the head slots of the active layout: the slot count is the length of that layout's
        /// add-button array, and GetRoleInfo(i) returning null marks slot i as empty. A filled slot
        /// shows the player head reset from the role info; an empty one shows the add button that
        /// opens the friend invite. The head and info arrays of a layout need at least as many
        /// entries as its add array.
        /// </summary>
        private void RefreshPlayer()
        {
            int nAddCount = m_IsSingle ? m_SingleHeadAdd.Length : m_DoubleHeadAdd.Length;
            for (int i = 0; i < nAddCount; i++)
            {
                CasualBattlePlayerInfo info = CSingleton<ClientCasualBattle>.Singleton.GetRoleInfo(i);
                if(info != null)
                {
                    if (m_IsSingle)
                    {
                        m_SingleHeadInfo[i].Reset(info.RoleID,info.SereverID, info.VipLevel, info.RoleSex, info.basePlayerInfo.m_strName, info.basePlayerInfo.m_nLev, info.basePlayerInfo.m_nHeadFrame);
                    }
                    else
                    {
                        m_DoubleHeadInfo[i].Reset(info.RoleID, info.SereverID, info.VipLevel, info.RoleSex, info.basePlayerInfo.m_strName, info.basePlayerInfo.m_nLev, info.basePlayerInfo.m_nHeadFrame);
                    }
                }
                if (m_IsSingle)
                {                    
                    m_SingleHead[i].SetActive(info != null);
                    m_SingleHeadAdd[i].SetActive(info == null);
                    // Assigning with = replaces the handler, so repeated refreshes don't stack
                    // click handlers.
                    UIEventListener.Get(m_SingleHeadAdd[i]).onClick = OnClickHeadAdd;
                }
                else
                {
                    m_DoubleHead[i].SetActive(info != null);
                    m_DoubleHeadAdd[i].SetActive(info == null);
                    UIEventListener.Get(m_DoubleHeadAdd[i]).onClick = OnClickHeadAdd;
                }
            }
            // Only the team leader sees the start button.
            m_BtnStart.gameObject.SetActive(CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.selfIsLeader);
        }

        /// <summary>
        /// Reacts to team-info updates by state: Invite repaints the lobby, Matching moves on to
        /// the wait window, and any other state is ignored.
        /// </summary>
        private void UpdateTeamInfo()
        {
            if (CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.state == EPVPState.EPVPState_Invite)
            {
                RefreshPlayer();
                // Re-render only when the single/couple choice changes. For example, in double
                // mode a second player joining turns bSingle from true to false while
                // m_RenderSingle is still true, so the coroutine runs again and switches to the
                // couple animation.
                bool bSingle = m_IsSingle || CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.listPlayer.Count <= 1;
                if (m_RenderSingle != bSingle)
                {
                    StopCoroutine(YieldShowSelfCharacter());
                    StartCoroutine(YieldShowSelfCharacter());
                }
                // Back in the invite state, any wait window left over from matching is hidden.
                UIManager.HideUIWnd(UIFlag.ui_casual_battle_wait);
            }
            else if (CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.state == EPVPState.EPVPState_Matching)
            {
                // While the novice guide runs, the wait window is not opened; only the mode window
                // is hidden.
                if (!NoviceGuide.IsRunning)
                {
                    UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_casual_battle_wait, UIFlag.none, false, null, UIFlag.ui_casual_battle_mode);
                }
                else
                {
                    UIManager.HideUIWnd(UIFlag.ui_casual_battle_mode);
                }
            }
        }

        public override void OnReadShow()
        {
            base.OnReadShow();
            // The character is rendered once the window is ready to show, after OnShowWnd has set
            // m_IsSingle.
            StartCoroutine(YieldShowSelfCharacter());
        }

        /// <summary>
        /// Renders the displayed character and finishes once a load callback fires. The previous
        /// character is destroyed first. Then either the player's own model in the currently
        /// equipped clothes is loaded, or a couple animation of the first two team members. isLoad
        /// is local to each run and set only by a callback, so the loop at the end keeps the
        /// coroutine alive until then.
        /// </summary>
        IEnumerator YieldShowSelfCharacter()
        {
            bool isLoad = false;

            // Computed at the start so UpdateTeamInfo later compares against the path actually
            // taken; one model is used in single mode or when the team has at most one player.
            m_RenderSingle = m_IsSingle || CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.listPlayer.Count <= 1;

            isLoad = false;
            if (m_selfCharacter != null)
            {
                // Released through PlayerManager by its number before a new character replaces it.
                AppInterface.GUIModule.PlayerManager.DestroyUICharacter(m_selfCharacter.number);
                m_selfCharacter = null;
            }
            if (m_RenderSingle)
            {
                AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), delegate(UIPlayer result)
                {
                    isLoad = true;
                    m_selfCharacter = result;
                    m_selfCharacter.CreateRoleCamera(m_Width, m_Height);
                    m_CharacterCtrl.TargetPlayer = m_selfCharacter;
                });
            }
            else
            {
                if (m_animCouple == null)
                {
                    // The AnimationCouple component is added once and reused by later runs.
                    m_animCouple = gameObject.AddComponent<AnimationCouple>();
                }
                // This is the team's list object itself, indexed when the callback runs; the
                // couple path is taken only when it held more than one player at the start of the
                // run.
                List<CasualBattlePlayerInfo> playerInfos = CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.listPlayer;
                CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(delegate()
                {
                    // The listener clears itself on its first call, so it fires only once per run.
                    CSingleton<ClientCouple>.Singleton.ListenCoupleActionDone(null);
                    // The character texture stays hidden while the couple models load and is shown
                    // again in the completion callback.
                    m_CharacterCtrl.ui_Tx.enabled = false;
                    m_animCouple.Reset(playerInfos[0].m_ModelID, playerInfos[0].GetEquipItems(), playerInfos[1].m_ModelID, playerInfos[1].GetEquipItems(), CSingleton<ClientCouple>.Singleton.UsedCoupleActions, delegate()
                    {
                        isLoad = true;
                        m_selfCharacter = m_animCouple.Character;
                        m_selfCharacter.CreateRoleCamera(m_Width, m_Height);
                        m_CharacterCtrl.TargetPlayer = m_selfCharacter;
                        m_CharacterCtrl.ui_Tx.enabled = true;
                    });
                });
            }
            // Polls each frame until one of the load callbacks sets isLoad.
            while (!isLoad)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Each release is null-checked because the double background and the couple component
        /// exist only in some layouts; m_animCouple uses Unity's object truth check, which is also
        /// false for destroyed components.
        /// </summary>
        public override void OnHideWnd()
        {
            if (m_BgAsset != null)
            {
                m_BgAsset.Destroy();
                m_BgAsset = null;
            }
            if (m_BgDoubleAsset != null)
            {
                m_BgDoubleAsset.Destroy();
                m_BgDoubleAsset = null;
            }
            if (m_selfCharacter != null)
            {
                m_selfCharacter.Destroy();
                m_selfCharacter = null;
            }
            if (m_animCouple)
            {
                m_animCouple.DestroyUICharacter();
                m_animCouple = null;
            }
            base.OnHideWnd();
        }

        #region 事件
        /// <summary>
        /// Leaving a team of several players asks for confirmation first. The leader dissolves the
        /// team, and any other member leaves it. A player who is alone leaves without a prompt. The
        /// lobby itself closes only when the server's response reports code 0.
        /// </summary>
        private void OnClickBack(GameObject go)
        {
            PVPTeamInfo info = CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo;
            if (info.listPlayer.Count > 1)
            {
                if (info.selfIsLeader)
                {
                    UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("返回会解散当前的匹配队伍，是否继续"), delegate() 
                    {
                        CSingleton<ClientCasualBattle>.Singleton.SendMsgPVPDissRoom(false);
                    }, delegate ()
                    {
                    });
                }
                else
                {
                    UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("返回会退出当前的匹配队伍，是否继续"), delegate ()
                    {
                        SendMsgPVPLevelTeam();
                    }, delegate ()
                    {
                    });
                }
            }
            else
            {
                SendMsgPVPLevelTeam();
            }
        }

        private void SendMsgPVPLevelTeam()
        {
            CSingleton<ClientCasualBattle>.Singleton.SendMsgPVPLevelTeam();
        }

        /// <summary>
        /// Code 0 means the team was dissolved: a tip is shown and the lobby closes; other codes
        /// show the tip for that id.
        /// </summary>
        private void DissRoomRes(GameMsg_S2C_PVP_DissRoomRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您的匹配队伍已解散"));
                CloseView();
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
        }

        /// <summary>
        /// Shows one tip per role name reported by GetLeaveRoles.
        /// </summary>
        private void LeavePVPTeamInfo()
        {
            List<string> leaveRoles = CSingleton<ClientCasualBattle>.Singleton.GetLeaveRoles();
            for (int i = 0, iMax = leaveRoles.Count; i < iMax; i++)
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("{0}已离队"), leaveRoles[i]));
            }
        }

        /// <summary>
        /// Closes the lobby only on code 0; otherwise the error tip for the code is shown and the
        /// player stays.
        /// </summary>
        private void CallLevelTeamRes(GameMsg_S2C_PVP_LeaveTeamRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                CloseView();
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(msg.m_nMsgCode.ToString());
            }
        }
        
        /// <summary>
        /// Hides the chat opened in OnShowWnd and returns to the window recorded as PreUIID.
        /// </summary>
        private void CloseView()
        {
            UIManager.HideUIWnd(UIFlag.ui_chat_ctrl);
            UIManager.ShowUISync(base.PreUIID, UIFlag.none, null, base.UIID);
        }

        private void OnClickStart(GameObject go)
        {
            // Leadership is checked at click time as well as when the button's visibility is set.
            if (CSingleton<ClientCasualBattle>.Singleton.m_PvpTeamInfo.selfIsLeader)
            {
                UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_casual_battle_mode, UIFlag.none, false, null, UIFlag.ui_casual_battle_mode);
            }
        }

        private void OnClickGift(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_casual_battle, UIFlag.ui_match_reward_preview, UIFlag.none, false, null, UIFlag.none);
        }

        private void OnClickHeadAdd(GameObject go)
        {
            UI_InviteFriendWnd.CreateUI(ClientData.EInviteEntry.PVP);
        }

        #endregion

        /// <summary>
        /// A successful match opens the music selection window.
        /// </summary>
        private void CallMatchSucRes()
        {
            UI_CasualBattleChooseMusicWnd.Create();
        }

        /// <summary>
        /// Hides this lobby together with the wait, mode and reward-preview windows it can open.
        /// </summary>
        public override void ResetUIData()
        {
            UIManager.HideUIWnd(new UIFlag[] { m_UIID, UIFlag.ui_casual_battle_wait, UIFlag.ui_casual_battle_mode, UIFlag.ui_match_reward_preview });
        }
    }
}
