/*
 * Shows the assisting player in the theatre. With player data it starts an asynchronous head-photo
 * load that swaps out the placeholder, and shows the name and the assist score bonus. With null it
 * shows the placeholder and the "no assist player" text and hides the bonus.
 */
using Common;

using UnityEngine;

using UnityGMClient.Network;

namespace Modules.UI
{
    /// <summary> 星光剧场助战玩家信息</summary>
    public class UI_StarlightTheatreAssistPlayerInfo : UI_BaseWidget
    {
        [SerializeField] private UITexture m_textureIcon;              //!< 玩家头像 UITexture组件
        [SerializeField] private GameObject m_objTempIcon;             //!< 未读取玩家头像时的临时头像
        [SerializeField] private UILabel m_labelName;                  //!< 玩家名 UILabel组件
        [SerializeField] private UILabel m_labelScoreTip;              //!< 玩家得分提示 UILabel组件

        private ImageAssetItem m_imageAsset;      //!< 头像资源

        /// <summary> 重置</summary>
        /// <param name="info"></param>
        public void Reset(ClientData.RoomPlayerData info)
        {
            if (info != null)
            {
                // The callback runs when the photo arrives; until then the placeholder icon stays
                // visible.
                PhotoLoadHelp.instance.LoadPhotoHeadItem(ClientData.ClientPlayer.Singleton.RoleInfo.SereverID,info.roleId,info.sextype, (data) =>
                {
                    m_objTempIcon.SetActive(false);
                    m_textureIcon.gameObject.SetActive(true);
                    m_textureIcon.mainTexture= data.texture;
                });

                // The bonus comes from the role-type 1 assist config; f_ScoreAddition is divided
                // by 100 as a float, so 1000 displays as "+10%".
                float scoreAddPercent = (float)Config_t_perform_assist.Singleton.GetByRoleType(1).f_ScoreAddition / 100;

                m_labelName.text = info.roleName;
                m_labelScoreTip.text = string.Format(Localization.Get("分数+{0}%"), scoreAddPercent);
                m_labelScoreTip.gameObject.SetActive(true);
            }
            else
            {
                m_textureIcon.gameObject.SetActive(false);
                m_objTempIcon.SetActive(true);
                m_labelName.text = Localization.Get("无助战玩家");
                m_labelScoreTip.gameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
            }
        }
    }
}
