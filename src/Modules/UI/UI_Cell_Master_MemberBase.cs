using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The part every master-and-apprentice member cell shares: the member's portrait in its head
    /// frame. A server id of 0 means the player's own server.
    /// </summary>
    public class UI_Cell_Master_MemberBase : MonoBehaviour
    {
        [SerializeField]
        protected UITexture texHead;
        [SerializeField]
        protected UITexture texFrame;

        private ImageAssetItem m_FrameAsset;

        public void Show(uint roleId, Sex_Type sex, uint headFrame, uint serverId)
        {
            ClearIcon();
            m_FrameAsset = new ImageAssetItem("ItemIcon/", ItemCommonDef.GetPlayerFrameName((ushort)headFrame));
            m_FrameAsset.Load(() =>
            {
                texFrame.mainTexture = m_FrameAsset.TexObject;
            });
            if (serverId == 0)
                serverId = CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID;
            PhotoLoadHelp.instance.LoadPhotoHeadItem(serverId, roleId, sex, data =>
            {
                texHead.mainTexture = data.texture;
            });
            gameObject.SetActive(true);
        }

        protected virtual void OnDestroy()
        {
            ClearIcon();
        }

        private void ClearIcon()
        {
            texHead.mainTexture = null;
            texFrame.mainTexture = null;
            if (m_FrameAsset != null)
            {
                m_FrameAsset.Destroy();
                m_FrameAsset = null;
            }
        }
    }
}
