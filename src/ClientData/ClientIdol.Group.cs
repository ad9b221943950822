using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using UnityEngine;

namespace ClientData
{
    /// <summary>
    /// The idol groups: the requests that list, create and look up groups, and the groups' logos.
    /// </summary>
    public partial class ClientIdol
    {
        /// <summary>
        /// One page of the groups of a kind; the role's own group is among them when that was
        /// asked for (isIncludeMineWithGetGroup, which holds for this one request).
        /// </summary>
        public void SendMsgGetGroupList(ushort page, EIdolGroupSearchType type)
        {
            GameMsg_C2S_Idol_GetGroupList msg = new GameMsg_C2S_Idol_GetGroupList();
            msg.m_nPage = page;
            msg.m_nSearchType = (byte)type;
            msg.m_bIncludeMine = isIncludeMineWithGetGroup;
            isIncludeMineWithGetGroup = false;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgCreateGroup(string name)
        {
            GameMsg_C2S_Idol_CreateGroup msg = new GameMsg_C2S_Idol_CreateGroup();
            msg.m_strName = name;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgSearchGroup(uint groupId)
        {
            GameMsg_C2S_Idol_SearchGroup msg = new GameMsg_C2S_Idol_SearchGroup();
            msg.m_nGroupID = groupId;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>The group's leader lets a role that asked to join in, or turns it away.</summary>
        public void SendMsgReplyApply(uint roleId, bool isAllow)
        {
            GameMsg_C2S_Idol_ReplyApply msg = new GameMsg_C2S_Idol_ReplyApply();
            msg.m_nRoleID = roleId;
            msg.m_bAllow = isAllow;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        private void OnGetGroupListRes(GameMsg_S2C_Idol_GetGroupListRes msg)
        {
            Messenger<ushort, List<IdolGroupListInfo>>.Broadcast("msg_idolGetGroupListFinish", msg.m_nPage, msg.m_listGroup);
        }

        private void OnSearchGroupRes(GameMsg_S2C_Idol_SearchGroupRes msg)
        {
            Messenger<bool, IdolGroupListInfo>.Broadcast("msg_idolSearchGroupFinish", msg.m_bFind, msg.m_group);
        }

        /// <summary>A group made is the role's group.</summary>
        private void OnCreateGroupRes(GameMsg_S2C_Idol_CreateGroupRes msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                roleInfo.isHaveGroup = true;
                groupInfo = new ClientIdolGroupListInfo();
                groupInfo.Init(msg.m_group);
            }
            Messenger<uint>.Broadcast("msg_idolCreateGroupFinish", msg.m_nMsgCode);
        }

        /// <summary>
        /// Shows a group's logo. A custom logo lives on the badge server, which is not reached,
        /// so every group shows the default logo.
        /// </summary>
        public void SetGroupLogo(UITexture texture, bool isCustomLogo, uint groupId, bool isDontDestroy = false)
        {
            Common.ImageAssetItem logo = new Common.ImageAssetItem("Idol/", "idol_group_logo", isDontDestroy);
            logo.Load(() =>
            {
                if (texture != null)
                {
                    texture.mainTexture = logo.TexObject;
                }
            });
        }
    }
}
