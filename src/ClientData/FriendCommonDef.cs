using UnityEngine;

namespace ClientData
{
    /// <summary>
    /// What the society screens share: the colour of a name by sex, and how long ago a player
    /// went offline.
    /// </summary>
    public static class FriendCommonDef
    {
        public static readonly Color BoyNameColor = new Color32(0x00, 0x71, 0xe4, 0xff);
        public static readonly Color GirlNameColor = new Color32(0xff, 0x28, 0xc5, 0xff);

        public static Color GetColorBySex(Sex_Type sex)
        {
            return sex == Sex_Type.Boy ? BoyNameColor : GirlNameColor;
        }

        /// <summary>
        /// Whole days when a day or more, else whole hours when an hour or more, else minutes.
        /// </summary>
        public static string GetPlayerLeftTime(int seconds)
        {
            if (seconds >= 86400)
            {
                return string.Format(Localization.Get("{0}天"), seconds / 86400);
            }
            if (seconds >= 3600)
            {
                return string.Format(Localization.Get("{0}小时"), seconds / 3600);
            }
            return string.Format(Localization.Get("{0}分钟"), seconds / 60);
        }
    }
}
