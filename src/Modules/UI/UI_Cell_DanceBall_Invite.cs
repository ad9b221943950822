using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// A player in the dance ball's invite list: head, frame, name and level, and an invite button
    /// that shows the seconds left while the player's invite cools down.
    /// </summary>
    public class UI_Cell_DanceBall_Invite : MonoBehaviour
    {
        [SerializeField] UITexture m_texHead;
        [SerializeField] UITexture m_texFrame;
        [SerializeField] UILabel m_lblName;
        [SerializeField] UILabel m_lblLevel;
        [SerializeField] GameObject m_btnInvite;
        [SerializeField] UILabel m_lblColdDown;

        private FriendInfo m_info;
        private UI_Invite_Base m_wnd;
        private ImageAssetItem m_frameAsset;
        private float m_ColdDown;

        void Awake()
        {
            UIEventListener.Get(m_btnInvite).onClick = OnClickInvite;
        }

        public void InitData(FriendInfo info, UI_Invite_Base wnd, EDancePartyType type)
        {
            m_info = info;
            m_wnd = wnd;
            m_lblName.text = info.Name;
            m_lblLevel.text = "lv." + info.Level;

            ClearIcon();
            m_frameAsset = new ImageAssetItem("ItemIcon/", ItemCommonDef.GetPlayerFrameName(info.frameID));
            m_frameAsset.Load(() =>
            {
                m_texFrame.mainTexture = m_frameAsset.TexObject;
            });
            PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, info.RoleID, info.Sex, _data =>
            {
                m_texHead.mainTexture = _data.texture;
            });

            gameObject.SetActive(true);
            CheckColdDown();
            RefreshState();
        }

        public void HideItem()
        {
            ClearIcon();
            m_info = null;
            gameObject.SetActive(false);
        }

        /// <summary>Takes the seconds left on the player's cooldown from the window.</summary>
        public void CheckColdDown()
        {
            m_ColdDown = (m_info == null || m_wnd == null) ? 0f : m_wnd.GetInviteColdDown(m_info.RoleID);
        }

        /// <summary>The invite button, or the seconds left (rounded up) while cooling down.</summary>
        public void RefreshState()
        {
            bool coolingDown = m_ColdDown > 0f;
            m_btnInvite.SetActive(!coolingDown);
            m_lblColdDown.gameObject.SetActive(coolingDown);
            if (coolingDown)
            {
                m_lblColdDown.text = Mathf.CeilToInt(m_ColdDown).ToString();
            }
        }

        private void OnClickInvite(GameObject go)
        {
            if (m_info == null || m_wnd == null)
            {
                return;
            }
            m_wnd.OnInviteSend(m_info.RoleID);
            CheckColdDown();
            RefreshState();
        }

        private void ClearIcon()
        {
            m_texHead.mainTexture = null;
            m_texFrame.mainTexture = null;
            if (m_frameAsset != null)
            {
                m_frameAsset.Destroy();
                m_frameAsset = null;
            }
        }
    }
}
