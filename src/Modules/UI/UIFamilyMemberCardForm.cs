/*
 * Shows a family member's card: portrait, frame, name, ID, a relation label and a VIP badge, with
 * buttons to delete the relation, chat, add as a friend or open the full player info. CreateWnd
 * packs the self flag, the member and the player info into UIFamilyMemberCardExtendData, and
 * OnShowWnd reads it back to fill the card. The background texture is loaded once and kept until
 * the window hides, while the frame is released and reloaded on every show through
 * CleanImageAsset. A delete the player confirms is sent to ClientFamily, and the delete result
 * event closes the card.
 */
namespace Modules.UI
{
    using UnityEngine;
    using Common;
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;
    using UnityGMClient;  
    using Common.Messenger;

    /// <summary>
    /// 家族成员名片额外数据内容
    /// </summary>
    public class UIFamilyMemberCardExtendData
    {
        /// <summary>
        /// 是否是自身
        /// </summary>
        public bool isSelf;
        /// <summary>
        /// 角色信息
        /// </summary>
        public OtherPlayerInfo playerInfo;
        /// <summary>
        /// 角色成员关系信息
        /// </summary>
        public ClientFamilyMember member;
    }

    /// <summary>
    /// 角色名片界面
    /// </summary>
    public class UI_FamilyMemberCard : UI_PopupWnd
    {
        [SerializeField]
        private UITexture txBG;
        [SerializeField]
        private UITexture txIcon;
        [SerializeField]
        private UITexture txFrame;
        [SerializeField]
        private UILabel lblName;
        [SerializeField]
        private UILabel lblRemarks;
        [SerializeField]
        private UILabel lblID;
        [SerializeField]
        private UILabel lblPos;
        [SerializeField]
        private GameObject btnDelete;
        [SerializeField]
        private GameObject btnAddFriend;
        [SerializeField]
        private GameObject btnChat;
        [SerializeField]
        private GameObject btnPlayerInfo;
        /// <summary>
        /// 玩家的家族成员关系信息
        /// </summary>
        private ClientFamilyMember member = null;

        // 需要管理的资源
        private ImageAssetItem iconAsset;
        private ImageAssetItem bgAsset;
        /// <summary>
        /// Created on the first show that needs a badge and kept afterwards; later shows only
        /// change its level.
        /// </summary>
        private UI_VIPIcon vipIcon;

        /// <summary>
        /// Kept for the whole show, because the click handlers read member from it long after
        /// OnShowWnd returns.
        /// </summary>
        private UIFamilyMemberCardExtendData extendData;

        /// <summary>
        /// preID is passed as the third argument to ShowUISync; the chat and player-info handlers
        /// compare PreUIID with the idol member window to decide where to return.
        /// </summary>
        public static void CreateWnd(bool isSelf, ClientFamilyMember member, OtherPlayerInfo playerInfo, UIFlag preID)
        {
            UIFamilyMemberCardExtendData extendData = new UIFamilyMemberCardExtendData();
            extendData.isSelf = isSelf;
            extendData.playerInfo = playerInfo;
            extendData.member = member;
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_family_member_card, preID, false, extendData);
        }

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_family_member_card;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // Handlers are wired once per instance; each one reads member, so they rely on
            // OnShowWnd having run first.
            UIEventListener.Get(this.btnDelete).onClick = new UIEventListener.VoidDelegate(OnClickBtnDeleteMember);
            UIEventListener.Get(this.btnChat).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnChat);
            UIEventListener.Get(this.btnAddFriend).onClick = new UIEventListener.VoidDelegate(this.OnClickAddFriend);
            UIEventListener.Get(this.btnPlayerInfo).onClick = new UIEventListener.VoidDelegate(this.OnClickBtnPlayerInfo);
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            // Any delete result closes the card; RemoveMessage detaches the same handler.
            Messenger<uint>.AddListener(ClientFamily.strDeleteFamilyMemberRes, new Callback<uint>(this.OnDeleteFamilyMemberRes));
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener(ClientFamily.strDeleteFamilyMemberRes, new Callback<uint>(this.OnDeleteFamilyMemberRes));
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The cast needs ExData to be this type, as CreateWnd supplies; member is then
            // dereferenced with no null check.
            this.extendData = (UIFamilyMemberCardExtendData)wndData.ExData;
            this.member = extendData.member;
            // The delete button is hidden for another player's card or a couple member, and shown
            // otherwise, so a reused window does not depend on the button's state from before.
            if (!extendData.isSelf
                || (extendData.isSelf && member.isCouple))
            {
                this.btnDelete.SetActive(false);
            }
            else
            {
                this.btnDelete.SetActive(true);
            }
            // The background is loaded only when no asset is held; OnHideWnd releases it, so each
            // fresh show after a hide loads it once.
            if (this.bgAsset == null)
            {
                this.bgAsset = new ImageAssetItem("UI_BG/", "BG_Family_Card", true);
                this.bgAsset.Load(delegate () {
                    this.txBG.mainTexture = this.bgAsset.TexObject;
                });
            }
            // The portrait is keyed by the local player's server ID, the member's role ID and sex,
            // and the texture is set whenever the callback fires.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, member.playerInfo.m_nRoleID, (Sex_Type)member.playerInfo.m_nSex, (PhotoItem _data) => {
                this.txIcon.mainTexture = _data.texture;
            });
            // Releases the previous show's frame asset before loading the one for this member, so
            // only one frame asset is held at a time.
            CleanImageAsset();
            string frameName = ItemCommonDef.GetPlayerFrameName(member.playerInfo.m_nHeadFrame);
            this.iconAsset = new ImageAssetItem("ItemIcon/", frameName, true);
            this.iconAsset.Load(delegate () {
                this.txFrame.mainTexture = this.iconAsset.TexObject;
            });
            this.lblID.text = member.playerInfo.m_nRoleID.ToString();
            this.lblName.text = member.playerInfo.m_strName;
            // Couple members get a spouse or lover label. The own card checks the local couple
            // state, another player's card checks CoupleDayData on the passed player info, and
            // everyone else shows their remark or the default family label.
            string remarksText = null;
            if (member.isCouple)
            {
                if (extendData.isSelf)
                {
                    if (CSingleton<ClientCouple>.Singleton.IsMarried)
                    {
                        remarksText = Localization.Get("伴侣");
                    }
                    else
                    {
                        remarksText = Localization.Get("情侣");
                    }
                }
                else
                {
                    if (extendData.playerInfo.CoupleDayData != 0)
                    {
                        remarksText = Localization.Get("伴侣");
                    }
                    else
                    {
                        remarksText = Localization.Get("情侣");
                    }
                }
            }
            else
            {
                remarksText = string.IsNullOrEmpty(member.remarks) ? Localization.Get("家属") : member.remarks;
            }
            this.lblRemarks.text = remarksText;
            // The VIP icon is added once, for a non-zero VIP level that is not hidden, and then
            // reused: a later card sets its level, to 0 (no badge) for a member without one.
            if (member.playerInfo.m_nVipLev != 0 && !member.playerInfo.m_bHideVIP)
            {
                if (this.vipIcon == null)
                {
                    this.vipIcon = UI_VIPIcon.AddNewVipIcon(member.playerInfo.m_nVipLev, this.lblName.cachedTransform, new Vector3(-40, 0, 0), 0.6f, false);
                }
                else
                {
                    this.vipIcon.SetVipLevel(member.playerInfo.m_nVipLev);
                }
            }
            else if (this.vipIcon != null)
            {
                this.vipIcon.SetVipLevel(0);
            }
        }

        /// <summary>
        /// Releases both textures; the next show reloads the background because bgAsset is back to
        /// null.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            CleanImageAsset();
            if (this.bgAsset != null)
            {
                this.txBG.mainTexture = null;
                this.bgAsset.Destroy();
                this.bgAsset = null;
            }
        }

        /// <summary>
        /// Safe to call when nothing is loaded. It destroys the frame asset and clears the texture
        /// so the card shows no stale frame.
        /// </summary>
        private void CleanImageAsset()
        {
            if (this.iconAsset != null)
            {
                this.iconAsset.Destroy();
                this.iconAsset = null;
                this.txFrame.mainTexture = null;
            }
        }

        /// <summary>
        /// The name in the prompt is wrapped in the chat color indexed by the member's sex byte and
        /// closed with the end tag. The delete request is sent only if the player confirms.
        /// </summary>
        private void OnClickBtnDeleteMember(GameObject go)
        {
            string textTemp = Localization.Get("要删除与{0}的家属关系吗？\n（注意：删除会清空与其的亲情数据）");
            string colorName = ChatCommonDef.NameColor_Chat[member.playerInfo.m_nSex] + member.playerInfo.m_strName + ChatCommonDef.BBColorEndStr;
            UIMessageMgr.ShowMessageBoxOKCancel(string.Format(textTemp, colorName), delegate () {
                CSingleton<ClientFamily>.Singleton.SendMsgDeleteMember(member.roleID);
            });
        }

        /// <summary>
        /// Blacklisted members are refused. Otherwise it hides this card and the family and info
        /// windows, shows the idol member window again if the card came from it, and opens chat
        /// with the member.
        /// </summary>
        private void OnClickBtnChat(GameObject go)
        {
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(member.roleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }
            ChatParam chatParam = new ChatParam(member.roleID, member.playerInfo.m_strName, member.playerInfo.m_nVipLev, member.playerInfo.m_bHideVIP, (Sex_Type)member.playerInfo.m_nSex);
            UIManager.HideUIWnd(UIID, UIFlag.ui_family, UIFlag.ui_personal_info_new, UIFlag.ui_other_player_info_new);
            if (this.PreUIID == UIFlag.ui_idol_member)
            {
                UIManager.GetUIWnd(UIFlag.ui_idol_member).CachedGameObject.SetActive(true);
            }
            UIManager.ShowUISync(UIFlag.ui_world, UIFlag.ui_chat, UIFlag.ui_world, false, chatParam);
        }

        /// <summary>
        /// Blacklisted members are refused; otherwise a friend request is sent with the member's
        /// ID, sex and name.
        /// </summary>
        private void OnClickAddFriend(GameObject go)
        {
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(member.roleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }
            CSingleton<ClientFriend>.Singleton.FriendApply(member.roleID,(Sex_Type) member.playerInfo.m_nSex,member.playerInfo.m_strName);
        }

        /// <summary>
        /// Hides the same windows as chat, then opens the member's info window, giving it the idol
        /// member window as its return target only when the card was opened from there.
        /// </summary>
        private void OnClickBtnPlayerInfo(GameObject go)
        {
            if (CSingleton<ClientFriend>.Singleton.IsInBlackList(member.roleID))
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("该玩家在您的黑名单中"));
                return;
            }
            UIManager.HideUIWnd(UIID, UIFlag.ui_family, UIFlag.ui_personal_info_new, UIFlag.ui_other_player_info_new);
            if (this.PreUIID == UIFlag.ui_idol_member)
            {
                UI_OtherPlayerInfoNewWnd.Create(UIFlag.ui_idol_member, member.roleID);
            }
            else
            {
                UI_OtherPlayerInfoNewWnd.Create(UIFlag.none, member.roleID);
            }
        }

        private void OnDeleteFamilyMemberRes(uint roleID)
        {
            this.Close();
        }
    }
}
