/*
 * Shows a player's head portrait with an optional frame. InitInfo first clears earlier images
 * through Hide. It then loads the frame texture from the item icon folder and asks the photo
 * loader for the role's portrait; both textures arrive later through callbacks. Finally it
 * activates the object. Hide releases the loaded frame asset and blanks both textures, and it runs
 * again when the object is destroyed.
 */
using UnityEngine;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class HeadItem : MonoBehaviour
    {
        [SerializeField]
        UITexture icon;

        [SerializeField]
        UITexture frame;
        ImageAssetItem frameAsset;

        public void InitInfo(CRankPlayerInfo data)
        {
            if (data != null)
            {
                // Unpacks the ranking entry's role ID, sex and frame ID; a null entry leaves the
                // item as it was.
                InitInfo(data.m_Info.m_nRoleID, (Sex_Type)data.m_Info.m_nSex, data.m_Info.m_nHeadFrame);            
            }        
        }

        public void InitInfo(uint roleID,Sex_Type sex,uint headFrame)
        {
            // Clearing first releases the previous frame asset, so a reused item does not keep the
            // earlier asset alive.
            this.Hide();
            if (null != frame)
            {
                string iconName = ItemCommonDef.GetPlayerFrameName(headFrame);
                frameAsset = new ImageAssetItem("ItemIcon/", iconName);
                frameAsset.Load(() =>
                {
                    frame.mainTexture = frameAsset.TexObject;
                });
            }
            // The server ID comes from the local player's own role info, so the portrait is looked
            // up on the local player's server.
            Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientPlayer>.Singleton.RoleInfo.SereverID, roleID, sex, (PhotoItem _data) =>
            {
                icon.mainTexture = _data.texture;
            });

            this.gameObject.SetActive(true);
        }

        void OnDestroy()
        {
            this.Hide();
        }

        public void Hide()
        {        
            if (frameAsset != null)
            {
                frameAsset.Destroy();
                // Nulling the field keeps a second Hide, such as the one from OnDestroy, from
                // destroying the same asset twice.
                frameAsset = null;
            }
            if (null != frame)
            {
                frame.mainTexture = null;
            }
            icon.mainTexture = null;
        }
    }
}
