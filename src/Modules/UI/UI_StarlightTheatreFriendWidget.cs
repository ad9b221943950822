/*
 * One friend entry in the theatre's assist list. Reset stores the role id, fills the name, level,
 * "friend" type and score bonus, then starts asynchronous loads of the avatar frame and head
 * photo. Clicking the entry passes the stored role id to OnClickFriend. ClearRoleIcon blanks both
 * textures and releases the frame asset; it runs before each reload and on destroy.
 */
using System;

using Common;

using UnityEngine;

using UnityGMClient;
using UnityGMClient.Network;

namespace Modules.UI
{
    /// <summary> 星光剧场玩家信息区Widget</summary>
    public class UI_StarlightTheatreFriendWidget : UI_BaseWidget
    {
        /// <summary> 委托回调 点击玩家</summary>
        public Action<uint> OnClickFriend;

        [SerializeField] private GameObject m_button;          //!< 按钮物体
        [SerializeField] private UITexture m_texPlayerHead;    //!< 玩家头像 UITexture组件
        [SerializeField] private UITexture m_texPlayerHeadFrame; //!< 玩家头像框架 UITexture组件
        [SerializeField] private UILabel m_labelName;          //!< 玩家名 UILabel组件
        [SerializeField] private UILabel m_labelLevel;         //!< 玩家等级 UILabel组件
        [SerializeField] private UILabel m_labelType;          //!< 玩家类型 UILabel组件
        [SerializeField] private UILabel m_labelScroe;         //!< 玩家加成 UILabel组件

        /// <summary>
        /// Passed to OnClickFriend; stays 0 until Reset is called.
        /// </summary>
        private uint m_roleId = 0;

        private ImageAssetItem m_iconAsset;      //!< 头像框架资源
        /// <summary>
        /// The head texture from the last completed photo load.
        /// </summary>
        private Texture2D m_textureIcon;

        private void Start()
        {
            UIEventListener.Get(m_button).onClick = OnClickObj;
        }

        private void OnClickObj(GameObject obj)
        {
            OnClickFriend?.Invoke(m_roleId);
        }

        /// <summary> 设置角色数据</summary>
        /// <param name="roleId">玩家ID</param>
        /// <param name="roleName">玩家名</param>
        /// <param name="roleLevel">玩家等级</param>
        /// <param name="sex">玩家性别</param>
        /// <param name="frameID">玩家头像框架ID</param>
        public void Reset(uint roleId, string roleName, int roleLevel, ClientData.Sex_Type sex, uint frameID)
        {
            m_roleId = roleId;

            // Produces, for example, "Name  Lv.12", with two spaces before the level.
            m_labelName.text = string.Format("{0}  Lv.{1}", roleName, roleLevel);
            m_labelType.text = Localization.Get("好友");

            // Same role-type 1 bonus as the assist-player panel; f_ScoreAddition / 100 is shown as
            // a percent.
            float scoreAddPercent = (float)Config_t_perform_assist.Singleton.GetByRoleType(1).f_ScoreAddition / 100;

            m_labelScroe.text = string.Format(Localization.Get("分数+{0}%"), scoreAddPercent);

            // Releases the previous frame asset and blanks both textures before new loads, so a
            // reused entry does not show the previous friend's images.
            ClearRoleIcon();

            string spriteName = ClientData.ItemCommonDef.GetPlayerFrameName(frameID);

            m_iconAsset = new ImageAssetItem("ItemIcon/", spriteName);

            m_iconAsset.Load(() =>
            {
                // Assigns only while the frame texture is empty, so a texture already set is not
                // overwritten.
                if (m_texPlayerHeadFrame.mainTexture == null)
                {
                    m_texPlayerHeadFrame.mainTexture = m_iconAsset.TexObject;
                }
            });


            // Photo arrives asynchronously; the callback sets the head texture and keeps a
            // reference to it in m_textureIcon.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(ClientData.ClientPlayer.Singleton.RoleInfo.SereverID, roleId, sex, (data) =>
            {
                m_texPlayerHead.mainTexture= data.texture;
                m_textureIcon = data.texture;
            });
        }

        private void OnDestroy()
        {
            ClearRoleIcon();
        }

        private void ClearRoleIcon()
        {
            m_texPlayerHead.mainTexture = null;

            m_texPlayerHeadFrame.mainTexture = null;

            if (m_iconAsset != null)
            {
                m_iconAsset.Destroy();
                m_iconAsset = null;
            }
        }
    }
}
