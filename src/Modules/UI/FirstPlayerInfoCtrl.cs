/*
 * Displays the group member with the highest sacrifice contribution: name, optional VIP icon, head
 * photo and contribution figure. ShowInfo looks the role up in the current dance group and changes
 * nothing if it isn't a member. On success it fills the widgets and activates itself. Hide
 * releases loaded image assets but leaves the object's active state to SetActive.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 贡献最高的玩家
    /// </summary>
    public class FirstPlayerInfoCtrl : MonoBehaviour
    {
        /// <summary>
        /// icon
        /// </summary>
        [SerializeField]
        private UITexture iconTex;

        /// <summary>
        /// vip
        /// </summary>
        [SerializeField]
        private UITexture vipTex;

        /// <summary>
        /// playerId
        /// </summary>
        [SerializeField]
        private UILabel nameLbl;

        /// <summary>
        /// 贡献度
        /// </summary>
        [SerializeField]
        private UILabel contriLbl;


        #region ========================== Private Variables ==========================
        private ImageAssetItem iconAssetItem;

        private ImageAssetItem vipAssetItem;

        private GameObject obj;
        #endregion

        #region ========================== Private Properties =========================

        private GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }

        #endregion

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="totalContribution"></param>
        public void ShowInfo(uint roleId, uint totalContribution)
        {
            var player = CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.GetMember(roleId);
            if(player != null)
            {
                nameLbl.text = player.m_strName;

                // The name sits at x = -298 when a VIP icon is shown beside it and at -338
                // otherwise. The same condition gates the icon load below.
                int posX = (player.m_nVipLev > 0 && !player.m_bHideVIP) ? (-298) : (-338);
                nameLbl.cachedTransform.localPosition = new Vector3(posX, nameLbl.cachedTransform.localPosition.y, 0);

                if (player.m_nVipLev > 0 && !player.m_bHideVIP)
                {
                    // Created on the first VIP display and kept until Hide destroys it.
                    if (null == vipAssetItem)
                    {
                        vipAssetItem = new ImageAssetItem("VIPIcon/TopVip/", player.m_nVipLev.ToString());
                    }
                    vipAssetItem.Load(() =>
                    {
                        vipTex.mainTexture = vipAssetItem.TexObject;
                    });
                }

                //头像
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                    player.m_nRoleID, (Sex_Type)(player.m_nSex), (item) =>
                    {
                        // The texture is set whenever the photo loader calls back, which may be
                        // after ShowInfo returns.
                        iconTex.mainTexture = item.texture;
                    });

                //贡献度
                contriLbl.text = string.Format(Localization.Get("GodFetaFirt"), totalContribution);

                // Showing goes through NGUITools, the same path SetActive uses for hiding.
                SetActive(true);
            }
        }

        public void SetActive(bool active)
        {
            NGUITools.SetActive(cachedGameObject, active);
        }

        public void Hide()
        {
            // Each asset is destroyed and its texture cleared only if one was created, so a second
            // Hide call does nothing.
            if(null != iconAssetItem)
            {
                iconAssetItem.Destroy();
                iconAssetItem = null;
                iconTex.mainTexture = null;
            }

            if(null != vipAssetItem)
            {
                vipAssetItem.Destroy();
                vipAssetItem = null;
                vipTex.mainTexture = null;
            }
        }
    }
}
