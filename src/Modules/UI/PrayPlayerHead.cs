/*
 * Shows a floating player head for a member of the current dance group. The photo loads
 * asynchronously, and the object is hidden on request.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 玩家浮动头像
    /// </summary>
    public class PrayPlayerHead : MonoBehaviour
    {
        /// <summary>
        /// icon
        /// </summary>
        [SerializeField]
        private UITexture iconTex;

        #region ========================== Private Variables ==========================
        private GameObject obj;
        #endregion

        #region ========================== Private Properties =========================

        public GameObject cachedGameObject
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

        public void ShowInfo(uint roleId)
        {
            var player = CSingleton<ClientDanceRegiment>.Singleton.CurrDanceGroupInfo.GetMember(roleId);
            // Unknown role IDs leave the head as it was. A found member is activated at once,
            // before the photo arrives.
            if(null != player)
            {
                PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
                        player.m_nRoleID, (Sex_Type)(player.m_nSex), (item) =>
                        {
                            // The texture is assigned only when the photo loader calls back.
                            iconTex.mainTexture = item.texture;
                        });

                NGUITools.SetActive(cachedGameObject, true);
            }
        }


        /// <summary>
        /// Only deactivates the object; the last texture stays on the widget.
        /// </summary>
        public void Hide()
        {
            NGUITools.SetActive(cachedGameObject, false);
        }
    }
}
