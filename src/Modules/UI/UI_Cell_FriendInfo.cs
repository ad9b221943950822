/*
 * Drives one row of the social friend list, filling it from a FriendInfo for a given tab (friend,
 * blacklist, group or other) and forwarding clicks to the owning UI_Society_Friend window. Show
 * decides which buttons are visible, colours the row by online state and sex, and starts the async
 * frame and avatar loads. UpdateSelected refreshes only the background and delete button when the
 * selection changes. Show must run before any click handler fires, because the handlers use the
 * window and data it binds. Hide drops those references and releases the frame asset so the cell
 * can be reused.
 */
using Common;
using Common.Messenger;
using ClientData;
using UnityEngine;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FriendInfo : MonoBehaviour
    {
        [SerializeField]
        UITexture m_TxIcon;

        [SerializeField]
        UITexture m_TxFrame;
        [SerializeField]
        UILabel m_LabelName;

        [SerializeField]
        UILabel m_LabelLevel;

        [SerializeField]
        UILabel m_OfflineTime;

        [SerializeField]
        UILabel m_LabelPos;

        [SerializeField]
        UISprite m_SpriteBG;

        [SerializeField]
        UISprite m_SpriteStar;

        [SerializeField]
        UISprite m_SpritePos;

        [SerializeField]
        GameObject m_BtnChat;

        [SerializeField]
        GameObject m_BtnAdd;

        [SerializeField]
        GameObject m_BtnDelete;

        [SerializeField]
        UILabel m_LblDGName;

        [SerializeField]
        GameObject m_BtnChangeName;

        [SerializeField]
        UISprite m_SpriteComment;

        /// <summary>
        /// Backing field for cachedGameObject, filled on first access.
        /// </summary>
        GameObject m_Obj;

        UI_Society_Friend m_FriendWnd;

        FriendInfo m_FriendInfo;

        /// <summary>
        /// Background sprite names. The selected sprite overrides online and offline in both Show
        /// and UpdateSelected.
        /// </summary>
        static string bgName_Online = "friend_online";
        static string bgName_Offline = "friend_offline";
        static string bgName_Selected = "spr_friend_select";

        public GameObject cachedGameObject
        {
            get
            {
                // The lookup is done once and reused by later calls.
                if (null == m_Obj) m_Obj = this.gameObject;
                return m_Obj;
            }
        }

        /// <summary>
        /// Wires every button once. The handlers read m_FriendWnd, m_FriendInfo and
        /// CurrFriendTagType, which exist only after Show.
        /// </summary>
        void Awake()
        {
            UIEventListener.Get(m_BtnChat).onClick = OnClickBtnChat;

            UIEventListener.Get(m_BtnAdd).onClick = OnClickBtnAdd;

            UIEventListener.Get(m_BtnDelete).onClick = OnClickBtnDelete;

            UIEventListener.Get(cachedGameObject).onClick = OnClickSelf;

            UIEventListener.Get(m_BtnChangeName).onClick = OnClickChangeName;
        }

        /// <summary>
        /// Frame texture asset owned by this cell. ClearTxIcon destroys it before a new one is made
        /// and when the cell is hidden.
        /// </summary>
        Common.ImageAssetItem frameAsset = null;

        /// <summary>
        /// VIP badge, created on the first VIP friend and then reused. It is set to level 0 rather
        /// than destroyed when not needed.
        /// </summary>
        UI_VIPIcon vipIcon;

        /// <summary>
        /// Tag from the last Show, kept so the click handlers and UpdateSelected behave per tab
        /// without the caller passing it again.
        /// </summary>
        ClientData.UIFriendTagType CurrFriendTagType = ClientData.UIFriendTagType.None;
        public void Show(FriendInfo info, UI_Society_Friend friendWnd, UIFriendTagType tagType)
        {
            m_FriendWnd = friendWnd;
            m_FriendInfo = info;
            CurrFriendTagType = tagType;
            if (tagType == UIFriendTagType.BlackList)
            {
                // Blacklisted rows are always drawn in the online style. This writes to the passed
                // FriendInfo object itself, so the flag also changes for any other holder of the
                // same instance.
                info.IsOnline = true;
                m_BtnAdd.SetActive(false);
                m_BtnDelete.SetActive(false);
                m_BtnChat.SetActive(false);
                m_SpritePos.cachedGameObject.SetActive(false);
                m_BtnChangeName.SetActive(false);
            }
            else
            {
                // The player's own entry is drawn as online and offers no add, delete or chat
                // buttons.
                if (info.RoleID == UnityGMClient.Network.Utility.CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID)
                {
                    info.IsOnline = true;
                    m_BtnAdd.SetActive(false);
                    m_BtnDelete.SetActive(false);
                    m_BtnChat.SetActive(false);
                }
                else
                {
                    m_BtnChat.SetActive(true);

                    if (tagType == UIFriendTagType.Friend)
                    {
                        m_BtnAdd.SetActive(false);
                        // Turned on here, but the selection check further down hides it again
                        // unless this row is selected. In practice delete shows only on a selected
                        // Friend or BlackList row.
                        m_BtnDelete.SetActive(true);
                        m_SpritePos.cachedGameObject.SetActive(true);
                        m_LabelPos.cachedGameObject.SetActive(true);
                        m_BtnChangeName.SetActive(true);
                    }
                    else
                    {
                        m_BtnDelete.SetActive(false);
                        m_BtnChangeName.SetActive(false);
                        // On non-friend tabs, Add is offered only for players not already in
                        // ClientFriend's friend list.
                        if (CSingleton<ClientFriend>.Singleton.IsFriend(info.RoleID) == true)
                        {
                            m_BtnAdd.SetActive(false);
                        }
                        else
                        {
                            m_BtnAdd.SetActive(true);
                        }
                        if (tagType==ClientData.UIFriendTagType.Group)
                        {
                            m_SpritePos.cachedGameObject.SetActive(false);
                        }
                    }
                }
            }

            Color labelColor;
            if (info.IsOnline == true)
            {
                labelColor = FriendCommonDef.GetColorBySex(info.Sex);
                this.m_SpriteBG.spriteName = bgName_Online;
                this.m_SpritePos.spriteName = "pos_1";

                m_OfflineTime.cachedGameObject.SetActive(false);

                m_LabelPos.color = Color.black;
                m_SpriteStar.color = Color.white;
                m_TxIcon.color = Color.white;
                m_TxFrame.color = Color.white;
            }
            else
            {
                this.m_SpriteBG.spriteName = bgName_Offline;
                this.m_SpritePos.spriteName = "pos_2";
                // Offline rows use a grey label colour, and the star, avatar and frame are tinted
                // black instead of being swapped for other art.
                labelColor = new Color32(85, 85, 85, 255);
                m_OfflineTime.cachedGameObject.SetActive(true);

                // LeftTime is cast to int before formatting.
                m_OfflineTime.text = FriendCommonDef.GetPlayerLeftTime((int)(m_FriendInfo.LeftTime));

                m_LabelPos.color = labelColor;
                m_SpriteStar.color = Color.black;
                m_TxIcon.color = Color.black;
                m_TxFrame.color = Color.black;
            }


            // Runs after the online branch so the selected background replaces the online or
            // offline one.
            if (m_FriendWnd.IsSelected(m_FriendInfo.RoleID) == true)
            {
                m_SpriteBG.spriteName = bgName_Selected;
                m_BtnDelete.SetActive(tagType == UIFriendTagType.Friend || tagType == ClientData.UIFriendTagType.BlackList);
            }
            else
            {
                m_BtnDelete.SetActive(false);
            }
            // A non-empty comment replaces the real name, but only on the Friend tab. The badge
            // sprite shows that a comment is in use.
            if (info.Comment != "" && tagType == UIFriendTagType.Friend)
            {
                m_LabelName.text = info.Comment;
                m_SpriteComment.gameObject.SetActive(true);
            }
            else
            {
                m_LabelName.text = info.Name;
                m_SpriteComment.gameObject.SetActive(false);
            }
            m_LabelName.color = labelColor;
            m_LabelLevel.text = string.Format(Localization.Get("All_PlayerLevel"), info.Level); ;
            m_LabelLevel.color = labelColor;

            this.m_LabelPos.text = string.IsNullOrEmpty(info.CityName) ? Localization.Get("PersonInfoDefaultCity") : info.CityName;

            // A badge is shown for a non-zero VIP level unless the friend hides it. The name label
            // moves to make room. With a badge it sits at x = -130. Without one it is at -(150 +
            // 35) = -185, 55 units further left, taking the badge's space.
            if (info.VipLevel != 0 && !info.IsHideVIP)
            {
                if (vipIcon == null)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon(info.VipLevel, this.m_LabelName.cachedTransform, new Vector3(-(30), -3, 0), 0.7f, true);
                }
                else
                {
                    vipIcon.SetVipLevel(info.VipLevel);
                }
                this.m_LabelName.cachedTransform.localPosition = new Vector3(-130, 16, 0);
            }
            else
            {
                this.m_LabelName.cachedTransform.localPosition = new Vector3(-(150 + 35), 16, 0);
                if (vipIcon != null)
                {
                    vipIcon.SetVipLevel(0);
                }
            }

            m_SpriteStar.spriteName = "constellation/" + info.Constellation;

            if (string.IsNullOrEmpty(info.DGName))
            {
                m_LblDGName.text = Localization.Get("All_NoGroup");
            }
            else
            {
                m_LblDGName.text = info.DGName;
            }
            // Releases the previous row's frame asset and clears both textures before starting new
            // loads for this friend.
            ClearTxIcon();

            string frameName = ItemCommonDef.GetPlayerFrameName(info.frameID);
            frameAsset = new Common.ImageAssetItem("ItemIcon/", frameName, true, false);
            // The callback reads the frameAsset field at the time it runs, not a captured copy. It
            // assigns only while the frame is still empty, so the first load to finish after a
            // clear wins.
            frameAsset.Load(() =>
            {
                if (m_TxFrame.mainTexture == null)
                {
                    m_TxFrame.mainTexture = frameAsset.TexObject;
                }
            });

            // The avatar callback only assigns the photo if the cell is still bound to the same
            // player.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.RoleID, info.Sex, (PhotoItem _data) =>
            {
                if (m_FriendInfo == null || m_FriendInfo.RoleID != info.RoleID)
                    return;
                m_TxIcon.mainTexture = _data.texture;
            });
        }

        /// <summary>
        /// Nulling m_FriendInfo makes UpdateSelected return early and makes the pending avatar
        /// callback drop its result.
        /// </summary>
        public void Hide()
        {
            m_TxIcon.mainTexture = null;
            m_FriendInfo = null;
            m_FriendWnd = null;
            ClearTxIcon();

        }

        void ClearTxIcon()
        {
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
            m_TxFrame.mainTexture = null;
            m_TxIcon.mainTexture = null;
        }


        /// <summary>
        /// Repeats the selection part of Show (background and delete button) using the stored tag,
        /// without reloading textures. It does nothing while the cell is hidden.
        /// </summary>
        public void UpdateSelected()
        {
            if ((m_FriendInfo != null) && (m_FriendWnd != null))
            {
                if (m_FriendWnd.IsSelected(m_FriendInfo.RoleID))
                {
                    m_BtnDelete.SetActive(CurrFriendTagType == UIFriendTagType.Friend || CurrFriendTagType == UIFriendTagType.BlackList);
                    this.m_SpriteBG.spriteName = bgName_Selected;
                }
                else
                {
                    m_BtnDelete.SetActive(false);
                    if (m_FriendInfo.IsOnline == true)
                    {
                        this.m_SpriteBG.spriteName = bgName_Online;
                    }
                    else
                    {
                        this.m_SpriteBG.spriteName = bgName_Offline;
                    }
                }
            }
        }
        #region event
        void OnClickBtnChat(GameObject go)
        {            
            if (CurrFriendTagType == UIFriendTagType.BlackList)
                return;
            // Chat and add are ignored on the blacklist tab even if the buttons were somehow
            // active.
            m_FriendWnd.CellClickFriendChat(m_FriendInfo);
        }

        void OnClickBtnAdd(GameObject go)
        {
            if (CurrFriendTagType == UIFriendTagType.BlackList)
                return;
            m_FriendWnd.CellClickAddFriend(m_FriendInfo);
        }

        void OnClickBtnDelete(GameObject go)
        {
            // On the blacklist tab, delete means removing the player from the blacklist and goes
            // through a separate window call.
            if(CurrFriendTagType==UIFriendTagType.BlackList)
            {
                this.m_FriendWnd.OnClickDeleteBlackPlayer(m_FriendInfo);
                return;
            }

            // DeleteFriends takes a list, so this single row's RoleID is wrapped in a one-element
            // list.
            List<uint> friendIDList = new List<uint>();
            friendIDList.Add(this.m_FriendInfo.RoleID);
            this.m_FriendWnd.DeleteFriends(friendIDList);
        }

        void OnClickSelf(GameObject go)
        {
            this.m_FriendWnd.CellClickSelected(this.m_FriendInfo.RoleID);
        }

        void OnClickChangeName(GameObject go)
        {

            // Opens the rename window over the society UI and passes this FriendInfo as its extra
            // data. UI_ChangeFriendNameWnd casts it back and writes the new comment into this same
            // object.
            UIManager.ShowUISync(UIFlag.ui_society, UIFlag.ui_change_name, UIFlag.none, false, m_FriendInfo);
        }

        #endregion
    }
}
