using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The family page of a player's profile: the couple's slot and the other members' slots,
    /// filled from the family the server sends for the player. On the player's own page the
    /// empty slots invite, and a member's slot edits the remark or opens the gift panel; any
    /// member's head opens their card.
    /// </summary>
    public class UI_FamilyWnd : UIWndBase, IFamily
    {
        private class FamilyWndExData
        {
            public uint roleID;
            public bool isSelf;
            public OtherPlayerInfo playerInfo;
        }

        [SerializeField]
        private GameObject btnClose;
        [SerializeField]
        private GameObject btnHelp;
        [SerializeField]
        private UI_Cell_FamilyMember[] memberCells;
        [SerializeField]
        private UI_FamilySendPresent presentCtrl;

        private FamilyWndExData exData;
        private List<ClientFamilyMember> members = new List<ClientFamilyMember>();
        private Vector3 dragStartPos;

        public static void CreateUI(uint roleID, bool isSelf, OtherPlayerInfo playerInfo, UIFlag preUIID)
        {
            FamilyWndExData data = new FamilyWndExData();
            data.roleID = roleID;
            data.isSelf = isSelf;
            data.playerInfo = playerInfo;
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_family, preUIID, false, data);
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_family;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(btnClose).onClick = OnClickClose;
            UIEventListener.Get(btnHelp).onClick = OnClickHelp;
            for (int i = 0; i < memberCells.Length; i++)
            {
                memberCells[i].iFamilyWnd = this;
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<bool, uint, List<ClientFamilyMember>>.AddListener(ClientFamily.strGetFamilyInfoRes, OnGetFamilyInfoRes);
            Messenger<uint, string>.AddListener(ClientFamily.strUpdateFamilyRemarksRes, OnUpdateFamilyRemarksRes);
            Messenger<uint>.AddListener(ClientFamily.strFamilySendKinshipGiftRes, OnSendKinshipGiftRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<bool, uint, List<ClientFamilyMember>>.RemoveListener(ClientFamily.strGetFamilyInfoRes, OnGetFamilyInfoRes);
            Messenger<uint, string>.RemoveListener(ClientFamily.strUpdateFamilyRemarksRes, OnUpdateFamilyRemarksRes);
            Messenger<uint>.RemoveListener(ClientFamily.strFamilySendKinshipGiftRes, OnSendKinshipGiftRes);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (wndData != null && wndData.ExData is FamilyWndExData)
            {
                exData = (FamilyWndExData)wndData.ExData;
            }
            presentCtrl.Hide();
            members = new List<ClientFamilyMember>();
            ShowMembers();
            CSingleton<ClientFamily>.Singleton.SendMsgGetInfo(exData.roleID);
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            presentCtrl.Hide();
        }

        private void OnGetFamilyInfoRes(bool success, uint roleID, List<ClientFamilyMember> list)
        {
            if (!success || exData == null || roleID != exData.roleID)
            {
                return;
            }
            members = list;
            ShowMembers();
        }

        /// <summary>
        /// The couple's slot takes the couple; the other slots take the other members in order.
        /// </summary>
        private void ShowMembers()
        {
            List<ClientFamilyMember> others = members.FindAll(m => !m.isCouple);
            int next = 0;
            for (int i = 0; i < memberCells.Length; i++)
            {
                ClientFamilyMember member;
                if (memberCells[i].isCouple)
                {
                    member = members.Find(m => m.isCouple);
                }
                else
                {
                    member = next < others.Count ? others[next++] : null;
                }
                memberCells[i].Show(exData.isSelf, member);
            }
        }

        private ClientFamilyMember GetMember(byte pos)
        {
            for (int i = 0; i < memberCells.Length; i++)
            {
                if (memberCells[i].pos == pos)
                {
                    return memberCells[i].familyMember;
                }
            }
            return null;
        }

        private void OnUpdateFamilyRemarksRes(uint roleID, string remarks)
        {
            for (int i = 0; i < memberCells.Length; i++)
            {
                ClientFamilyMember member = memberCells[i].familyMember;
                if (member != null && member.roleID == roleID)
                {
                    memberCells[i].UpdateRemarks();
                }
            }
        }

        private void OnSendKinshipGiftRes(uint roleID)
        {
            for (int i = 0; i < memberCells.Length; i++)
            {
                memberCells[i].UpdateKinship(roleID);
            }
        }

        public void AddMember(bool isLovers)
        {
            UI_FamilyInvite.CreateWnd(isLovers);
        }

        public void ClickMember(byte pos)
        {
            ClientFamilyMember member = GetMember(pos);
            if (member != null)
            {
                UI_FamilyMemberCard.CreateWnd(exData.isSelf, member, exData.playerInfo, UIID);
            }
        }

        public void EditRemarks(byte pos)
        {
            ClientFamilyMember member = GetMember(pos);
            if (member != null)
            {
                UI_FamilyRemarks.CreateWnd(member);
            }
        }

        public void SendPresend(byte pos)
        {
            ClientFamilyMember member = GetMember(pos);
            if (member != null)
            {
                presentCtrl.Show(member);
            }
        }

        /// <summary>
        /// Only the player's own marriage is known here; another player's couple shows as lovers.
        /// </summary>
        public bool IsMarried()
        {
            return exData != null && exData.isSelf && CSingleton<ClientCouple>.Singleton.IsMarried;
        }

        /// <summary>
        /// A dragged head follows the finger and goes back to its slot when let go.
        /// </summary>
        public void OnStartDragMemberIcon(UI_Cell_FamilyMember member)
        {
            dragStartPos = member.txIcon.cachedTransform.localPosition;
        }

        public void OnDragMemberIcon(UI_Cell_FamilyMember member, Vector2 delta)
        {
            member.txIcon.cachedTransform.localPosition += new Vector3(delta.x, delta.y, 0f);
        }

        public void OnEndDragMemberIcon(UI_Cell_FamilyMember member)
        {
            member.txIcon.cachedTransform.localPosition = dragStartPos;
        }

        private void OnClickHelp(GameObject go)
        {
            UI_FamilyHelp.CreateWnd();
        }

        private void OnClickClose(GameObject go)
        {
            UIManager.HideUIWnd(UIID);
        }
    }
}
