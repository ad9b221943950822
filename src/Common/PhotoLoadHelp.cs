using System;
using System.Collections.Generic;
using ClientData;

namespace Common
{
    /// <summary>
    /// The players' photos that the client holds. The photos players put on the photo server are
    /// not there for this client: a player's head is the default icon for their sex, and an album
    /// slot has the photo the player set in it here, or none.
    /// </summary>
    public class PhotoLoadHelp
    {
        public static readonly PhotoLoadHelp instance = new PhotoLoadHelp();

        public readonly List<PhotoItem> list = new List<PhotoItem>();

        private PhotoItem Find(uint serverID, uint roleID, uint index, bool isHeadIcon)
        {
            return list.Find(p => p.serverID == serverID && p.playerID == roleID && p.isHeadIcon == isHeadIcon && (isHeadIcon || p.index == index));
        }

        /// <summary>The player's head photo, to callback.</summary>
        public void LoadPhotoHeadItem(uint serverID, uint roleID, Sex_Type sex, Action<PhotoItem> callback)
        {
            PhotoItem item = Find(serverID, roleID, 0, true);
            if (item != null)
            {
                callback(item);
                return;
            }
            item = new PhotoItem { serverID = serverID, playerID = roleID, isHeadIcon = true };
            list.Add(item);
            ImageAssetItem icon = new ImageAssetItem("RoleIcon/", CommonFunc.GetDefaultRoleIconName(roleID, sex), true);
            icon.Load(() =>
            {
                item.texture = icon.TexObject;
                callback(item);
            });
        }

        /// <summary>A photo of the player's album (or the head photo), to callback; null when there is none.</summary>
        public void LoadPhotoItem(uint serverID, uint roleID, uint index, bool isHeadIcon, bool isSelf, Action<PhotoItem> callback)
        {
            callback(Find(serverID, roleID, index, isHeadIcon));
        }

        /// <summary>Puts a photo the player took or chose in its slot.</summary>
        public void UpdatePhotoItem(int serverID, uint roleID, uint index, bool isHeadIcon, UnityEngine.Texture2D texture)
        {
            PhotoItem item = Find((uint)serverID, roleID, index, isHeadIcon);
            if (item == null)
            {
                item = new PhotoItem { serverID = (uint)serverID, playerID = roleID, index = (int)index, isHeadIcon = isHeadIcon };
                list.Add(item);
            }
            item.texture = texture;
        }

        public void DeletePhotoItem(long serverID, uint roleID, uint index, bool isSelf = true)
        {
            list.RemoveAll(p => p.serverID == serverID && p.playerID == roleID && !p.isHeadIcon && p.index == index);
        }
    }
}
