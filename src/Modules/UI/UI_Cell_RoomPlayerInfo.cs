/*
 * Shows one player's slot in a room from a player record: the name coloured by sex, an optional
 * VIP badge, the avatar frame and the head photo. Hide clears both textures and the stored role
 * ID. That role ID ties the later calls together. RefreshPlayerInfo redraws the name and VIP badge
 * only while the cell is active and the ID matches. A click on the icon looks the player up again
 * by that ID. Frame and photo textures are set in load callbacks, so they can appear after Show
 * returns.
 */
using UnityEngine;
using ClientData;
using Common;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_RoomPlayerInfo:MonoBehaviour
    {
        /// <summary>
        /// Filled on first access to cachedGameObject and reused afterwards.
        /// </summary>
        private GameObject m_Obj;
        [SerializeField]
        private UITexture txIcon;
        [SerializeField]
        private UITexture txFrame;
        [SerializeField]
        private UILabel lblName;
        /// <summary>
        /// Created on the first VIP display as a child of the name label, then reused; a level of 0
        /// is set instead of destroying it.
        /// </summary>
        private UI_VIPIcon m_vipIcon;

        /// <summary>
        /// Kept so that ClearTxIcon can destroy the previous frame load on the next Show or Hide.
        /// </summary>
        private ImageAssetItem frameAsset;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj) { m_Obj = gameObject; }
                return m_Obj;
            }
        }

        /// <summary>
        /// Role shown by this cell, or 0 after Hide; RefreshPlayerInfo and OnClickIcon both depend
        /// on it.
        /// </summary>
        private uint roleID;

        void Awake()
        {
            // Clicks on the head icon, not on the whole cell, open the quick-action view.
            UIEventListener.Get(txIcon.cachedGameObject).onClick = OnClickIcon;
        }

        /// <summary>
        /// 显示玩家信息
        /// </summary>
        public void Show(RoomPlayerData player)
        {
            roleID = player.roleId;
            lblName.text = player.roleName;
            lblName.color = FriendCommonDef.GetColorBySex(player.sextype);
            // Destroys the old frame handle and empties both textures before the new loads start,
            // so the frame callback below finds mainTexture null.
            ClearTxIcon();

            //VIP显示 
            if (player.vipLevel > 0 && !player.isHideVip)
            {
                // With a badge, the name moves to x=20 and the badge sits at -32 relative to the
                // label, so it follows the label.
                lblName.cachedTransform.localPosition = new Vector3(20, 0, 0);
                if (m_vipIcon == null)
                {
                    m_vipIcon = UI_VIPIcon.AddNewVipIcon(player.vipLevel, lblName.cachedTransform, new Vector3(-32, 0, 0),0.8f);
                }
                else
                {
                    m_vipIcon.SetVipLevel(player.vipLevel);
                }
            }
            else
            {
                // Without a badge, the name moves back to x=-27.
                lblName.cachedTransform.localPosition = new Vector3(-27, 0, 0);
                if (m_vipIcon != null)
                {
                    m_vipIcon.SetVipLevel(0);
                }
            }
            //头像框显示
            string tmpFrameName = ItemCommonDef.GetPlayerFrameName(player.FrameID); 
            frameAsset = new ImageAssetItem("ItemIcon/", tmpFrameName);
            frameAsset.Load(delegate ()
            {
                // Assigns only into an empty frame; ClearTxIcon emptied it above.
                if (null == txFrame.mainTexture)
                {
                    txFrame.mainTexture = frameAsset.TexObject;
                }
            });
            // The photo is requested with the local player's server ID but the shown player's role
            // and sex; the callback overwrites txIcon whenever it completes.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, player.roleId, player.sextype, (PhotoItem _data) => 
            {
                txIcon.mainTexture = _data.texture;
            });
        }

        /// <summary>
        /// 隐藏玩家信息
        /// </summary>
        public void Hide()
        {
            //清空头像
            ClearTxIcon();
            // With the ID reset, refreshes for the previous player no longer match this cell.
            roleID = 0;
        }

        void ClearTxIcon()
        {
            if (null != frameAsset)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }

            txFrame.mainTexture = null;
            txIcon.mainTexture = null;
        }

        public void RefreshPlayerInfo(uint _roleId)
        {
            // A cell showing role 1001 ignores a refresh for 1002, and inactive cells ignore every
            // refresh.
            if (cachedGameObject.activeSelf && roleID == _roleId)
            {
                // Reads the latest record from the current room rather than from an argument; the
                // name colour is not reapplied here, only the text and VIP state.
                RoomPlayerData data = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(roleID);

                lblName.text = data.roleName;

                //VIP显示 
                if (data.vipLevel > 0 && !data.isHideVip)
                {
                    lblName.cachedTransform.localPosition = new Vector3(20, 0, 0);
                    if (m_vipIcon == null)
                    {
                        m_vipIcon = UI_VIPIcon.AddNewVipIcon(data.vipLevel, lblName.cachedTransform, new Vector3(-32, 0, 0),0.8f);
                    }
                    else
                    {
                        m_vipIcon.SetVipLevel(data.vipLevel);
                    }
                }
                else
                {
                    lblName.cachedTransform.localPosition = new Vector3(-27, 0, 0);
                    if (m_vipIcon != null)
                    {
                        m_vipIcon.SetVipLevel(0);
                    }
                }
            }
        }

        void OnClickIcon(GameObject go)
        {
            // When no player with this ID is in the current room, the click does nothing.
            RoomPlayerData data = CSingleton<ClientRoom>.Singleton.CurrRoomInfo.GetPlayerById(roleID);
            if (data != null)
            {
                UIManager.ShowUISync(UIFlag.ui_quick_action , data);
            }
        }
    }
}
