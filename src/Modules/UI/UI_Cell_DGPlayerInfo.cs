/*
 * Fills one player cell with the name, a name colour based on sex, a VIP icon, a frame texture and
 * a head photo, and forwards clicks on the head icon to the owning dance group window with the
 * player's role id. Show and Hide may be called repeatedly on the same cell. The VIP icon is
 * created once and reused, and ClearTxIcon releases the previous frame asset and blanks both
 * textures each time.
 */
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_DGPlayerInfo : MonoBehaviour
    {
        [SerializeField]
        UITexture txIcon;

        [SerializeField]
        UITexture txFrame;

        [SerializeField]
        UILabel lblName;

        [SerializeField]
        GameObject selectObj;

        UI_VIPIcon m_vipIcon;
        ImageAssetItem frameAsset;
        GameObject m_Obj;

        /// <summary>
        /// Owner window and role id recorded by Show and used by OnClickIcon.
        /// </summary>
        UI_DanceRegimentWnd wnd;
        uint roleID;

        private void Awake()
        {
            UIEventListener.Get(txIcon.cachedGameObject).onClick = OnClickIcon;
        }

        /// <summary>
        /// Caches gameObject on first access.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        public void Show(ClientData.RoomPlayerData player, UI_DanceRegimentWnd wnd)
        {
            this.selectObj.SetActive(false);
            this.wnd = wnd;
            roleID = player.roleId;
            lblName.text = player.roleName;
            lblName.color = ClientData.FriendCommonDef.GetColorBySex(player.sextype);
            // With a visible VIP level, the name shifts right to x 20 and the icon sits at x -32
            // under the label transform; otherwise the name moves to x -27 and any existing icon
            // is set to level 0.
            if (player.vipLevel > 0 && !player.isHideVip)
            {
                lblName.cachedTransform.localPosition = new Vector3(20f, 0, 0);
                if (null == m_vipIcon)
                {
                    m_vipIcon = UI_VIPIcon.AddNewVipIcon(player.vipLevel, lblName.cachedTransform, new Vector3(-32, 0, 0), 0.8f);
                }
                else
                {
                    m_vipIcon.SetVipLevel(player.vipLevel);
                }
            }
            else
            {
                lblName.cachedTransform.localPosition = new Vector3(-27f, 0, 0);
                if (null != m_vipIcon)
                {
                    m_vipIcon.SetVipLevel(0);
                }
            }

            // Clearing first frees the previous frame asset and empties txFrame, which the load
            // callback below checks before it assigns the new texture.
            ClearTxIcon();
            string newName = ClientData.ItemCommonDef.GetPlayerFrameName(player.FrameID);
            frameAsset = new ImageAssetItem("ItemIcon/", newName, true);
            frameAsset.Load(() =>
            {
                if (txFrame.mainTexture == null)
                {
                    txFrame.mainTexture = frameAsset.TexObject;
                }
            });

            // The photo is requested with the local player's server id together with this player's
            // role id and sex.
            Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.SereverID, player.roleId, player.sextype, delegate (Common.PhotoItem _data)
            {
                txIcon.mainTexture = _data.texture;
            });
        }

        public void Hide()
        {
            ClearTxIcon();
        }

        private void ClearTxIcon()
        {
            if (null != frameAsset)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
            txFrame.mainTexture = null;
            txIcon.mainTexture = null;
        }

        private void OnClickIcon(GameObject go)
        {
            wnd.OnClickPlayerIcon(roleID);
        }
    }
}
