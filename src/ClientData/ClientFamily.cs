using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's family: its members as the server last sent them, the family invitations
    /// waiting for an answer, and the family requests; each answer is broadcast under one of the
    /// str* names for the windows.
    /// </summary>
    public class ClientFamily : CSingleton<ClientFamily>, IClentDataProcesser
    {
        public const string strGetFamilyInfoRes = "ClientFamily_GetFamilyInfoRes";
        public const string strFamilyInviteRes = "ClientFamily_FamilyInviteRes";
        public const string strRecvFamilyApplyRes = "ClientFamily_RecvFamilyApplyRes";
        public const string strDeleteFamilyMemberRes = "ClientFamily_DeleteFamilyMemberRes";
        public const string strUpdateFamilyRemarksRes = "ClientFamily_UpdateFamilyRemarksRes";
        public const string strFamilySendExchangeGiftRes = "ClientFamily_FamilySendExchangeGiftRes";
        public const string strFamilySendToggleSelect = "ClientFamily_FamilySendToggleSelect";
        public const string strGetFamilyHeadFrameRes = "ClientFamily_GetFamilyHeadFrameRes";
        public const string strFamilySendKinshipGiftRes = "ClientFamily_FamilySendKinshipGiftRes";

        private List<ClientFamilyMember> m_SelfFamilyMemberList = new List<ClientFamilyMember>();
        private List<BasePlayerInfo> m_Applicants = new List<BasePlayerInfo>();

        public List<ClientFamilyMember> SelfFamilyMemberList
        {
            get { return m_SelfFamilyMemberList; }
        }

        /// <summary>
        /// The highest kinship any member of the player's family has reached.
        /// </summary>
        public uint MaxKinshipValue
        {
            get
            {
                uint max = 0;
                for (int i = 0; i < m_SelfFamilyMemberList.Count; i++)
                {
                    if (m_SelfFamilyMemberList[i].kinshipValue > max)
                    {
                        max = m_SelfFamilyMemberList[i].kinshipValue;
                    }
                }
                return max;
            }
        }

        public bool HasApplicant
        {
            get { return m_Applicants.Count > 0; }
        }

        /// <summary>
        /// The invitation answered next (the oldest), or null.
        /// </summary>
        public BasePlayerInfo FirstApplyFamilyPlayer
        {
            get { return m_Applicants.Count > 0 ? m_Applicants[0] : null; }
        }

        public bool IsFamilyMember(uint roleID)
        {
            return m_SelfFamilyMemberList.Exists(m => m.roleID == roleID);
        }

        private static uint SelfRoleID
        {
            get { return CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID; }
        }

        /// <summary>
        /// Asks for a player's family; the answer is broadcast as strGetFamilyInfoRes (success,
        /// the player, the members). The player's own family is kept.
        /// </summary>
        public void SendMsgGetInfo(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgGetFamilyInfo(roleID, (GameMsg_S2C_GetFamilyInfoRes r) =>
            {
                List<ClientFamilyMember> members = new List<ClientFamilyMember>();
                for (int i = 0; i < r.m_listMember.Count; i++)
                {
                    members.Add(ToMember(r.m_listMember[i]));
                }
                bool success = r.m_nMsgCode == 0;
                if (success && r.m_nRoleID == SelfRoleID)
                {
                    m_SelfFamilyMemberList = members;
                }
                Messenger<bool, uint, List<ClientFamilyMember>>.Broadcast(strGetFamilyInfoRes, success, r.m_nRoleID, members);
            });
        }

        private static ClientFamilyMember ToMember(FamilyMemberInfo info)
        {
            ClientFamilyMember member = new ClientFamilyMember();
            member.roleID = info.m_nRoleID;
            member.playerInfo = info;
            member.remarks = info.m_strRemark;
            member.kinshipValue = info.m_nKinshipValue;
            member.isCouple = info.m_bIsCouple;
            return member;
        }

        public void SendMsgFamilyInvite(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgFamilyApplication(roleID, (GameMsg_S2C_FamilyApplicationRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    Messenger<uint>.Broadcast(strFamilyInviteRes, r.m_nRoleID);
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
            });
        }

        private void OnRecvFamilyApplication(GameMsg_S2C_RecvFamilyApplication msg)
        {
            m_Applicants.RemoveAll(a => a.m_nRoleID == msg.m_Applicant.m_nRoleID);
            m_Applicants.Add(msg.m_Applicant);
            Messenger.Broadcast(strRecvFamilyApplyRes);
        }

        /// <summary>
        /// Answers the oldest invitation and drops it; a taken one brings the family again.
        /// </summary>
        public void SendMsgAppectFamilyApple(bool accept)
        {
            BasePlayerInfo applicant = FirstApplyFamilyPlayer;
            if (applicant == null)
            {
                return;
            }
            m_Applicants.RemoveAt(0);
            Common.AppInterface.ClientHandle.SendMsgProcessFamilyApplication(applicant.m_nRoleID, accept, (GameMsg_S2C_ProcessFamilyApplicationRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
                else if (r.m_bAccept)
                {
                    SendMsgGetInfo(SelfRoleID);
                }
            });
        }

        public void SendMsgDeleteMember(uint roleID)
        {
            Common.AppInterface.ClientHandle.SendMsgDeleteFamilyMember(roleID, (GameMsg_S2C_DeleteFamilyMemberRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    m_SelfFamilyMemberList.RemoveAll(m => m.roleID == r.m_nRoleID);
                    Messenger<uint>.Broadcast(strDeleteFamilyMemberRes, r.m_nRoleID);
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
            });
        }

        public void SendMsgUpdateRemarks(uint roleID, string remarks)
        {
            Common.AppInterface.ClientHandle.SendMsgUpdateFamilyMemberRemark(roleID, remarks, (GameMsg_S2C_UpdateFamilyMemberRemarkRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    ClientFamilyMember member = m_SelfFamilyMemberList.Find(m => m.roleID == r.m_nRoleID);
                    if (member != null)
                    {
                        member.remarks = r.m_strRemark;
                    }
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
                Messenger<uint, string>.Broadcast(strUpdateFamilyRemarksRes, r.m_nRoleID, r.m_strRemark);
            });
        }

        public void SendMsgFamilySendExchangeGift(uint roleID, uint exchangeID, bool buy)
        {
            Common.AppInterface.ClientHandle.SendMsgSendFamilyMemberExchangeGift(roleID, exchangeID, buy, (GameMsg_S2C_SendFamilyMemberExchangeGiftRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    Messenger<bool>.Broadcast(strFamilySendExchangeGiftRes, r.m_bBuy);
                }
                else
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
            });
        }

        /// <summary>
        /// Once given, the member's kinship is kept and told as strFamilySendKinshipGiftRes with
        /// their role id.
        /// </summary>
        public void SendMsgFamilySendKinshipGift(uint roleID, long itemSingleID, byte count)
        {
            Common.AppInterface.ClientHandle.SendMsgSendFamilyMemberKinshipGift(roleID, itemSingleID, count, (GameMsg_S2C_SendFamilyMemberKinshipGiftRes r) =>
            {
                UIMessageMgr.ShowMsgWait(false);
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                ClientFamilyMember member = m_SelfFamilyMemberList.Find(m => m.roleID == r.m_nRoleID);
                if (member != null)
                {
                    member.kinshipValue = r.m_nKinshipValue;
                }
                Messenger<uint>.Broadcast(strFamilySendKinshipGiftRes, r.m_nRoleID);
            });
        }

        public void SendMsgGetFamilyHeadFrame(uint itemID)
        {
            Common.AppInterface.ClientHandle.SendMsgGetFamilyHeadFrame(itemID, (GameMsg_S2C_GetFamilyHeadFrameRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                }
                Messenger.Broadcast(strGetFamilyHeadFrameRes);
            });
        }

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgRecvFamilyApplication(OnRecvFamilyApplication);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgRecvFamilyApplication(null);
        }

        public void ClearData()
        {
            m_SelfFamilyMemberList.Clear();
            m_Applicants.Clear();
        }

        public void Update()
        {
        }
    }
}
