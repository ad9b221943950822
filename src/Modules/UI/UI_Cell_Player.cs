using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    /// <summary>
    /// One player of the courtyard's player list: head, frame, name, sex, level, courtyard level
    /// and whether they are on line.
    /// </summary>
    public class UI_Cell_Player : MonoBehaviour
    {
        [SerializeField] private UITexture m_Tex_Head;
        [SerializeField] private UITexture m_Tex_Frame;
        [SerializeField] private UILabel m_Label_Name;
        [SerializeField] private UISprite m_Sprite_Sex;
        [SerializeField] private UILabel m_Label_Level;
        [SerializeField] private UILabel m_Label_CourtyardLevel;
        [SerializeField] private GameObject m_Obj_Online;

        private ImageAssetItem m_FrameAsset;

        /// <summary>
        /// min is the list index for this cell; an index past the end hides the cell.
        /// </summary>
        public void InitData(int min, int max, List<HomeFriendsInfo> list, UIWndBase wnd)
        {
            if (min >= list.Count)
            {
                HideItem();
                return;
            }
            gameObject.SetActive(true);
            HomeFriendsInfo info = list[min];
            ClearFrame();
            m_FrameAsset = new ImageAssetItem("ItemIcon/", ItemCommonDef.GetPlayerFrameName(info.m_nFriendHeadFrame), true, false);
            m_FrameAsset.Load(() =>
            {
                m_Tex_Frame.mainTexture = m_FrameAsset.TexObject;
            });
            Sex_Type sex = info.m_nFriendSex == (byte)Sex_Type.Girl ? Sex_Type.Girl : Sex_Type.Boy;
            m_Sprite_Sex.spriteName = info.m_nFriendSex == (byte)Sex_Type.Girl ? "icon_female" : "icon_male";
            ServerData server = ClientServer.Singleton.GetSelectServer();
            PhotoLoadHelp.instance.LoadPhotoHeadItem(server != null ? server.id : 0, info.m_nFriendRoleID, sex, (PhotoItem photo) =>
            {
                m_Tex_Head.mainTexture = photo.texture;
            });
            m_Label_Name.text = info.m_strFriendName;
            m_Label_Level.text = string.Format("Lv. {0}", info.m_nFriendLevel);
            m_Label_CourtyardLevel.text = string.Format("Lv. {0}", info.m_nFriendHomeLevel);
            m_Obj_Online.SetActive(info.m_bOnline);
        }

        public void HideItem()
        {
            gameObject.SetActive(false);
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
