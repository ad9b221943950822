using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The colours the wedding screens give the lovers' names and their places, by sex.
    /// </summary>
    public static class MarryCommonDef
    {
        public static readonly Color NameColor_Boy = new Color(0x3c / 255f, 0x8b / 255f, 0xff / 255f);
        public static readonly Color NameColor_Girl = new Color(0xff / 255f, 0x5a / 255f, 0x9c / 255f);
        public static readonly Color PosColor_Boy = new Color(0x2a / 255f, 0x6c / 255f, 0xd6 / 255f);
        public static readonly Color PosColor_Girl = new Color(0xe0 / 255f, 0x3f / 255f, 0x82 / 255f);

        public static Color GetLoversNameColor(Sex_Type sex)
        {
            return sex == Sex_Type.Boy ? NameColor_Boy : NameColor_Girl;
        }
    }
}
