using System;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// The dance groups' badges. The badges groups put on the photo server are not there for this
    /// client, so a group's badge is the default one.
    /// </summary>
    public class BadgeLoadHelp
    {
        public static readonly BadgeLoadHelp Instance = new BadgeLoadHelp();

        private const string DefaultBadge = "default_badge";

        public void GetDefaultBadge(Action<Texture2D> callback)
        {
            ImageAssetItem image = new ImageAssetItem("BadgeIcon/", DefaultBadge, true);
            image.Load(() => callback(image.TexObject));
        }

        public void LoadBadgeFromWeb(uint serverID, uint groupID, Action<BadgeItem> callback)
        {
            GetDefaultBadge(texture => callback(new BadgeItem { serverID = serverID, groupID = groupID, texture = texture }));
        }
    }
}
