/*
 * Shows one member as a selectable entry of a family send list, with name, remark, photo and
 * frame. Turning its toggle on broadcasts the member's role ID under
 * ClientFamily.strFamilySendToggleSelect. Listeners therefore react through the messenger, without
 * a direct window reference. The handler added in Awake is removed in OnDestroy, which also
 * releases the loaded frame asset.
 */
using UnityEngine;
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FamilySend : MonoBehaviour
    {
        [SerializeField]
        private UITexture            txIcon;
        [SerializeField]
        private UITexture            txFrame;
        [SerializeField]
        private UILabel              lblName;
        [SerializeField]
        private UILabel              lblRemarks;
        [SerializeField]
        private UIToggle             m_Toggle;

        private ImageAssetItem       iconAsset;
        private uint                 m_RoleId;

        private void Awake()
        {
            EventDelegate.Add(m_Toggle.onChange, OnToggleChange);
        }

        private void OnDestroy()
        {
            EventDelegate.Remove(m_Toggle.onChange, OnToggleChange);
            CleanImageAsset();
        }

        void OnToggleChange()
        {
            // Only the toggle turning on broadcasts; turning off sends nothing. The ID sent is the
            // one stored by the last Show.
            if(m_Toggle.value)
                Messenger<uint>.Broadcast(ClientFamily.strFamilySendToggleSelect, m_RoleId);
        }

        public void Show(ClientFamilyMember member)
        {
            gameObject.SetActive(true);
            lblName.text = member.playerInfo.m_strName;
            m_RoleId = member.roleID;
            string strRemark = null;
            if(member.isCouple)
            {
                // The partner remark takes the married state from ClientCouple; other members fall
                // back to the default label when their remark is null or empty.
                strRemark = CSingleton<ClientCouple>.Singleton.IsMarried ? Localization.Get("伴侣") : Localization.Get("情侣");
            }else
            {
                strRemark = string.IsNullOrEmpty(member.remarks) ? Localization.Get("家属") : member.remarks;
            }
            lblRemarks.text = strRemark;

            PhotoLoadHelp.instance.LoadPhotoHeadItem(
                    CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, 
                    member.playerInfo.m_nRoleID, 
                    (ClientData.Sex_Type)member.playerInfo.m_nSex, 
                    delegate(PhotoItem _data)
                    {
                        txIcon.mainTexture = _data.texture;
                    });
            // The frame of the previous Show is released before the new load, so one asset per
            // cell stays loaded.
            CleanImageAsset();
            string strIconName = ItemCommonDef.GetPlayerFrameName(member.playerInfo.m_nHeadFrame);
            iconAsset = new ImageAssetItem("ItemIcon/", strIconName, true);
            iconAsset.Load(delegate
            {
                txFrame.mainTexture = iconAsset.TexObject;
            });
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void CleanImageAsset()
        {
            if (null != iconAsset)
            {
                iconAsset.Destroy();
                iconAsset = null;
                txFrame.mainTexture = null;
            }
        }
    }
}
