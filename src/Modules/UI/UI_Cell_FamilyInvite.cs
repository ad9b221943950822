/*
 * Fills one row of the family invite list from a FamilyInviteData record: name, level,
 * constellation, city, sex sprite and VIP badge, plus a head photo and a frame texture loaded
 * asynchronously. The invite button passes the stored role ID and the shown name to the
 * UI_FamilyInvite held in inviteWnd. The owner must assign inviteWnd, because it is hidden from
 * the inspector. Show can be called again on the same row, and the frame asset of the previous
 * call is released first.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FamilyInvite : MonoBehaviour
    {
        [SerializeField]
        private UITexture            txIcon;
        [SerializeField]
        private UITexture            txFrame;
        [SerializeField]
        private UILabel              lblName;
        [SerializeField]
        private UILabel              lblLevel;
        [SerializeField]
        private UILabel              lblStar;
        [SerializeField]
        private UILabel              lblPos;
        [SerializeField]
        private UISprite             spStar;
        [SerializeField]
        private UISprite             spSex;
        [SerializeField]
        private GameObject           btnInvite;
        [SerializeField]
        private UILabel              lblInvite;

        private ImageAssetItem       iconElem;
        private UI_VIPIcon           m_vipIcon;
        [HideInInspector]
        public UI_FamilyInvite inviteWnd;
        /// <summary>
        /// Kept from the last Show so the click handler can identify the invited player.
        /// </summary>
        private uint                 roleID;

        private void Awake()
        {
            UIEventListener.Get(btnInvite).onClick = OnClickInvite;
        }

        public void Show(FamilyInviteData data,bool isLovers)
        {
            gameObject.SetActive(true);
            lblName.text = data.name;
            roleID = data.roleID;
            // Any sex value other than Boy maps to the second sprite.
            spSex.spriteName = (data.sex == Sex_Type.Boy) ? "Sex_0" : "Sex_1";
            lblPos.text = data.city;
            lblLevel.text = "Lv." + data.lvl.ToString();
            // The same number picks the sprite by name suffix and, cast to the enum, the localized
            // constellation name.
            GameHelper.Constellation c = (GameHelper.Constellation)data.constellation;
            spStar.spriteName = "constellation_" + data.constellation.ToString();
            lblStar.text = GameHelper.GetConstellationName(c);
             
            // Releases the previous frame asset and blanks both textures, so a reused row does not
            // keep the old player's pictures while the new ones load.
            ClearTxIcon();
            // The VIP badge is created once under the level label, then only updated on later
            // calls; a hidden VIP is passed as level 0.
            if(m_vipIcon == null)
                m_vipIcon = UI_VIPIcon.AddNewVipIcon(data.isHideVip ? 0 : data.vipLevel, lblLevel.cachedTransform, new Vector3(24, -30, 0), 0.8f);
            else
                m_vipIcon.SetVipLevel(data.isHideVip ? 0 : data.vipLevel);
            PhotoLoadHelp.instance.LoadPhotoHeadItem(
                    CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                    data.roleID,
                    data.sex,
                    delegate(PhotoItem _data)
                    {
                        txIcon.mainTexture = _data.texture;
                    });
            string strIconName = ItemCommonDef.GetPlayerFrameName(data.frameID);
            iconElem = new ImageAssetItem("ItemIcon/", strIconName, true);
            iconElem.Load(delegate
            {
                txFrame.mainTexture = iconElem.TexObject;
            });
            // isLovers only switches the caption; the click makes the same InvitePlayer call
            // either way.
            lblInvite.text = isLovers? Localization.Get("表白") : Localization.Get("邀请");
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void ClearTxIcon()
        {
            if (null != iconElem)
            {
                iconElem.Destroy();
                iconElem = null;
            }
            txFrame.mainTexture = null;
            txIcon.mainTexture = null;
        }

        private void OnDestroy()
        {
            ClearTxIcon();
        }

        private void OnClickInvite(GameObject go)
        {
            inviteWnd.InvitePlayer(roleID, lblName.text);
        }
    }
}
