/*
 * Fills a player card: the head photo loads asynchronously from the local player's server id and
 * the shown player's role id and sex. The name gets a VIP icon when the level is above 0 and not
 * hidden. The dance group name appears in angle brackets, or localized "no group" text when it is
 * empty.
 */
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_StarSignBeginPlayer : MonoBehaviour 
    {
        [SerializeField] UITexture txIcon;
        [SerializeField] UILabel lblName;
        [SerializeField] UILabel lblgroupName;

        public void Show(ClientData.RoomPlayerData data)
        {
            Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.SereverID,
                 data.roleId, data.sextype, (s) =>
                 {
                     this.txIcon.mainTexture = s.texture;
                 });
            this.lblName.text = data.roleName;
            if (data.vipLevel > 0 && (false == data.isHideVip))
            {
                // The VIP icon is attached to the name label's transform, offset 110 units to the
                // left.
                UI_VIPIcon.AddNewVipIcon(data.vipLevel, this.lblName.cachedTransform, new Vector3(-110f, 0, 0));
            }
            if (string.IsNullOrEmpty(data.danceGroupName))
            {
                this.lblgroupName.text =  "<" +  Localization.Get("All_NoGroup") + ">";
            }
            else
            {
                this.lblgroupName.text = "<" + data.danceGroupName + ">";
            }
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
