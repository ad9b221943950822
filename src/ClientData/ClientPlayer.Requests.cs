using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The own player's part that the server's updates fill, and the requests that change the
    /// role.
    /// </summary>
    public partial class ClientPlayer
    {
        partial void RegisterRequestMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgUpdateRoleMoney(OnPushMsgUpdateRoleMoney);
            Common.AppInterface.ClientHandle.RegPushMsgUpdateRoleExp(OnPushMsgUpdateRoleExp);
            Common.AppInterface.ClientHandle.RegPushMsgFunctionSwitch(OnPushMsgFunctionSwitch);
        }

        partial void RemoveRequestMessage()
        {
            Common.AppInterface.ClientHandle.RemoveRoleRegisterMsg();
        }

        /// <summary>
        /// The functions the server has closed.
        /// </summary>
        private void OnPushMsgFunctionSwitch(GameMsg_S2C_SyncFunctionSwitch msg)
        {
            m_ClosedSwitches.Clear();
            for (int i = 0; i < msg.m_listClosedSwitch.Count; i++)
            {
                m_ClosedSwitches.Add((EFunctionSwitch)msg.m_listClosedSwitch[i]);
            }
        }

        private void OnPushMsgUpdateRoleMoney(GameMsg_S2C_UpdateRoleMoney msg)
        {
            m_RoleInfo.PtCount = msg.m_nPtCount;
            m_RoleInfo.GoldCount = msg.m_nGoldCount;
            m_RoleInfo.GemCount = msg.m_nGemCount;
            Messenger.Broadcast(Str_OnRefreshMoney);
        }

        private void OnPushMsgUpdateRoleExp(GameMsg_S2C_UpdateRoleExp msg)
        {
            m_RoleInfo.Exp = msg.m_nExp;
            Messenger.Broadcast("OnRefreshExp");
            if (msg.m_nLevel != m_RoleInfo.Level)
            {
                OriginLevel = m_RoleInfo.Level;
                NowLevel = msg.m_nLevel;
                m_RoleInfo.Level = msg.m_nLevel;
                Messenger<ushort, ushort>.Broadcast(s_Callback_OnRefreshLevel, OriginLevel, NowLevel);
            }
        }
        /// <summary>
        /// Asks the server for a player's profile; the answer is kept and broadcast as
        /// "GetOtherRoleInfo".
        /// </summary>
        public void GetOtherPlayerInfoAsync(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgGetOtherPlayerInfo(roleID, (GameMsg_S2C_GetOtherPlayerInfoRes r) =>
            {
                OtherPlayerInfo info = r.m_Info;
                if (info == null)
                {
                    return;
                }
                m_OtherPlayers[info.RoleID] = info;
                Messenger<OtherPlayerInfo>.Broadcast(Str_GetOtherRoleInfo, info);
            });
        }
        public void SendMsgChangeNickName(string name, bool useCard)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeRoleName(name, useCard, (GameMsg_S2C_ChangeRoleNameRes r) =>
            {
                if (r.m_nResult == (byte)ChangeRoleNameResult.CHANGEROLENAME_SUCCESS)
                {
                    m_RoleInfo.RoleName = name;
                    Messenger.Broadcast("ChangeNickNameResHandle");
                }
            });
        }

        public void SendMsgChangeBirthday(GameMsg_C2S_ChangeBirthday msg)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeBirthday(msg, (r) =>
            {
                m_RoleInfo.Birthday = string.Format("{0}-{1}-{2}", msg.m_szYear, msg.m_szMonth, msg.m_szDay);
            });
        }

        public void SendMsgChangeCity(GameMsg_C2S_ChangeRoleCity msg)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeRoleCity(msg, (r) =>
            {
                m_RoleInfo.City = msg.m_strChangeCity;
                Messenger.Broadcast("ChangeInfoRes");
            });
        }

        public void SendMsgChangeSignature(GameMsg_C2S_ChangeSignature msg)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeSignature(msg, (r) =>
            {
                m_RoleInfo.Signature = msg.m_strChangeSignature;
                Messenger.Broadcast("ChangeInfoRes");
            });
        }

        public void SendMsgChangeMood(byte mood)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeMood(mood, (r) =>
            {
                m_RoleInfo.Mood = mood;
                Messenger.Broadcast("OnChangeMoodSuc");
            });
        }

        public void SendMsgChangeHeadFrame(uint headFrame)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeHeadFrame(headFrame, (r) =>
            {
                m_RoleInfo.HeadFrame = (ushort)headFrame;
                Messenger.Broadcast("OnChangeHeadFrameSuc");
            });
        }

        public void SendMsgChangeTheme(uint theme)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeTheme(theme, (r) => { GetCurrDressedUp.m_nTheme = theme; });
        }

        public void SendMsgChangeBackground(uint background)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeBackground(background, (r) => { GetCurrDressedUp.m_nBackground = background; });
        }

        public void SendMsgSetHorseCardID(uint cardID)
        {
            Common.AppInterface.ClientHandle.SendMsgSetHorseCardID(cardID, (r) => { CurSetHorseCardID = cardID; });
        }

        public void OnChangeNameColorChangeState(uint itemID)
        {
            Common.AppInterface.ClientHandle.SendMsgChangeNameColor(itemID, (r) => { m_RoleInfo.NameColorItemID = itemID; });
        }

        public void SendMsgActivateFlightItem(uint itemID)
        {
            Common.AppInterface.ClientHandle.SendMsgActivateFlightItem(itemID, (r) => { m_ActivatedFlyItems.Add(itemID); });
        }

        public void SendMsgGetPopularityRank()
        {
            Common.AppInterface.ClientHandle.SendMsgGetPopularityRank((GameMsg_S2C_GetPopularityRankRes r) =>
            {
                RankData = r.m_listRank;
                Messenger.Broadcast("OnGetPopularityRank");
            });
        }

        /// <summary>
        /// The growth line rewards: the ones taken, and the next function whose reward is due.
        /// </summary>
        public void SendMsgGetGrowthLineInfo(Action onRet)
        {
            Common.AppInterface.ClientHandle.SendMsgGetGrowthLineInfo((GameMsg_S2C_GetGrowthLineInfoRes r) =>
            {
                GrowthLineGetRewardFuncIds = r.m_listGetReward;
                GrowthLineUnGetRewardFuncIds = r.m_listUnGetReward;
                GrowthLineFuncId = GrowthLineUnGetRewardFuncIds.Count > 0 ? GrowthLineUnGetRewardFuncIds[0] : 0;
                GrowthLineGetAll = GrowthLineUnGetRewardFuncIds.Count == 0;
                if (onRet != null)
                    onRet();
            });
        }

        public void SendMsgGetGrowthLineReward(uint funcId, Action<uint> onRet)
        {
            Common.AppInterface.ClientHandle.SendMsgGetGrowthLineReward(funcId, (GameMsg_S2C_GetGrowthLineRewardRes r) =>
            {
                if (r.m_nResult != 0)
                    return;
                GrowthLineUnGetRewardFuncIds.Remove(funcId);
                if (!GrowthLineGetRewardFuncIds.Contains(funcId))
                    GrowthLineGetRewardFuncIds.Add(funcId);
                GrowthLineFuncId = GrowthLineUnGetRewardFuncIds.Count > 0 ? GrowthLineUnGetRewardFuncIds[0] : 0;
                GrowthLineGetAll = GrowthLineUnGetRewardFuncIds.Count == 0;
                if (onRet != null)
                    onRet(funcId);
            });
        }
    }
}
