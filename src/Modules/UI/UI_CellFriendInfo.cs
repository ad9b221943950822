/*
 * Fills one friend-list row from a FriendInfo. Online friends get sex-based name colors and a
 * white icon. Offline friends get grey text, a black-tinted star and icon, and an offline-time
 * label. A set comment replaces the name, and a VIP badge is created once and then reused; the
 * name label moves right when the badge shows. The head photo loads asynchronously, and a request
 * counter makes sure only the photo for the latest Show call is applied.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using System.Collections.Generic;

namespace Modules.UI
{
    public class UI_CellFriendInfo : MonoBehaviour
    {
        [SerializeField] private UITexture m_TxIcon = null;  
        [SerializeField] private UILabel m_LabelName = null;
        [SerializeField] private UILabel m_LabelLevel = null;
        [SerializeField] private UILabel m_OfflineTime = null;
        [SerializeField] private UILabel m_LabelPos = null;
        [SerializeField] private UISprite m_SpritePos = null;
        [SerializeField] private UILabel m_LblDGName = null;
        [SerializeField] private UISprite m_SpriteStar = null;

        /// <summary>
        /// Created the first time a VIP friend is shown, then only updated; setting its level to 0
        /// clears it.
        /// </summary>
        private UI_VIPIcon vipIcon;
        Dictionary<uint, Texture2D> m_dicTextures = new Dictionary<uint, Texture2D>();
        /// <summary>
        /// Every Show increments this counter; photo callbacks from older requests compare against
        /// it and give up.
        /// </summary>
        private int m_PhotoRequestId = 0;
      
        public void Show(FriendInfo friendInfo)
        {
            Color nameColor;
            if (friendInfo.IsOnline)
            {
                nameColor = ClientData.FriendCommonDef.GetColorBySex(friendInfo.Sex);
                m_SpritePos.spriteName = "pos_1";
                m_OfflineTime.cachedGameObject.SetActive(false);
                m_LabelPos.color = UnityEngine.Color.black;
                m_SpriteStar.color = UnityEngine.Color.white;
                m_TxIcon.color = UnityEngine.Color.white;
            }
            else
            {
               
                m_SpritePos.spriteName = "pos_2";
                m_OfflineTime.cachedGameObject.SetActive(true);
                m_OfflineTime.text = ClientData.FriendCommonDef.GetPlayerLeftTime((int)friendInfo.LeftTime);
                // The same grey is reused for the position label, the name and the level.
                nameColor = new UnityEngine.Color32(85, 85, 85, 255);
                m_LabelPos.color =  nameColor;
                m_SpriteStar.color = UnityEngine.Color.black;
                 m_TxIcon.color = UnityEngine.Color.black;
            }
            // Any non-empty comment takes the place of the name in the name label.
            bool isSetComment = friendInfo.Comment != "";
            m_LabelName.color = nameColor;
            m_LabelName.text = isSetComment ? friendInfo.Comment: friendInfo.Name;
            m_LabelLevel.color = nameColor;
            // The localized level template receives the level as its first argument.
            m_LabelLevel.text = string.Format(Localization.Get("All_PlayerLevel"), friendInfo.Level.ToString());
            m_SpriteStar.spriteName = string.Concat("constellation/", friendInfo.Constellation.ToString());
            m_LabelPos.text = (string.IsNullOrEmpty(friendInfo.CityName) ? Localization.Get("PersonInfoDefaultCity") : friendInfo.CityName);
            
            if (friendInfo.VipLevel != 0 && !friendInfo.IsHideVIP)
            {
                if (vipIcon == null)
                    vipIcon = UI_VIPIcon.AddNewVipIcon(friendInfo.VipLevel, m_LabelName.cachedTransform,
                        new UnityEngine.Vector3(-30f, -3f, 0), 0.7f, true);
                else
                    vipIcon.SetVipLevel(friendInfo.VipLevel);
              
                // Moves the name from -100 to -58 to leave room for the badge.
                m_LabelName.cachedTransform.localPosition = new UnityEngine.Vector3(-58f, 16f, 0);
            }
            else
            {
                m_LabelName.cachedTransform.localPosition = new UnityEngine.Vector3(-100f, 16f, 0);
                if (vipIcon != null)
                {
                    // Keeps the existing badge object but sets its level to 0.
                    vipIcon.SetVipLevel(0);
                }
            }
            
            if (string.IsNullOrEmpty(friendInfo.DGName))
            {
                m_LblDGName.text = Localization.Get("All_NoGroup");
            }
            else
            {
                m_LblDGName.text = friendInfo.DGName;
            }

            // Drops the previous photo first, so a reused row does not show the last friend's face
            // while the new one loads.
            ClearTxIcon();
            int requestId = ++m_PhotoRequestId;
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID,
            friendInfo.RoleID, friendInfo.Sex, (PhotoItem _data) =>
            {
                // Example: Show for friend A takes id 1, then Show for friend B takes id 2; when
                // A's photo arrives, 1 differs from 2, so it is discarded.
                if (requestId != m_PhotoRequestId)
                    return;
                m_TxIcon.mainTexture = _data.texture;
            });
        }

        public void ClearTxIcon()
        {
            m_TxIcon.mainTexture = null;
            // After the first call the dictionary is null, so later calls only clear the texture.
            if (m_dicTextures != null)
            {
                m_dicTextures.Clear();
                m_dicTextures = null;
            }
        }
    }
}
