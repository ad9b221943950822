using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// One player of the order-help list: head, frame, name, levels, and a toggle that puts the
    /// player in or out of ClientCourtyard's picked helpers.
    /// </summary>
    public class UI_Cell_Order_Player : MonoBehaviour
    {
        [SerializeField] private UITexture m_Tex_Head;
        [SerializeField] private UITexture m_Tex_Frame;
        [SerializeField] private UILabel m_Label_Name;
        [SerializeField] private UILabel m_Label_Level;
        [SerializeField] private UILabel m_Label_CourtyardLevel;
        [SerializeField] private UIToggle toggle;

        private HomeFriendsInfo m_Info;
        private ImageAssetItem m_FrameAsset;

        private void Awake()
        {
            EventDelegate.Add(toggle.onChange, OnToggleChange);
        }

        /// <summary>
        /// min is the list index for this cell; an index past the end hides the cell.
        /// </summary>
        public void InitData(int min, int max, List<HomeFriendsInfo> list)
        {
            if (min >= list.Count)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            m_Info = null;
            HomeFriendsInfo info = list[min];
            ClearFrame();
            m_FrameAsset = new ImageAssetItem("ItemIcon/", ItemCommonDef.GetPlayerFrameName(info.m_nFriendHeadFrame), true, false);
            m_FrameAsset.Load(() =>
            {
                m_Tex_Frame.mainTexture = m_FrameAsset.TexObject;
            });
            ServerData server = ClientServer.Singleton.GetSelectServer();
            PhotoLoadHelp.instance.LoadPhotoHeadItem(server != null ? server.id : 0, info.m_nFriendRoleID, info.m_nFriendSex == (byte)Sex_Type.Girl ? Sex_Type.Girl : Sex_Type.Boy, (PhotoItem photo) =>
            {
                m_Tex_Head.mainTexture = photo.texture;
            });
            m_Label_Name.text = info.m_strFriendName;
            m_Label_Level.text = string.Format("Lv. {0}", info.m_nFriendLevel);
            m_Label_CourtyardLevel.text = string.Format("Lv. {0}", info.m_nFriendHomeLevel);
            // Scrolling reuses the cell for other players, so the toggle follows the picked list.
            toggle.Set(ClientCourtyard.Singleton.selected_playerID.Contains(info.m_nFriendRoleID));
            m_Info = info;
        }

        private void OnToggleChange()
        {
            if (m_Info == null)
            {
                return;
            }
            List<uint> picked = ClientCourtyard.Singleton.selected_playerID;
            if (toggle.value && !picked.Contains(m_Info.m_nFriendRoleID))
            {
                picked.Add(m_Info.m_nFriendRoleID);
            }
            else if (!toggle.value)
            {
                picked.Remove(m_Info.m_nFriendRoleID);
            }
        }

        private void ClearFrame()
        {
            if (m_FrameAsset != null)
            {
                m_FrameAsset.Destroy();
                m_FrameAsset = null;
                m_Tex_Frame.mainTexture = null;
            }
        }

        private void OnDestroy()
        {
            ClearFrame();
        }
    }
}
