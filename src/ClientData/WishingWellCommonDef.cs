using UnityEngine;

namespace ClientData
{
    /// <summary>
    /// The wishing well's theme tab colours: the chosen theme's name stands out in white, the
    /// others are greyed.
    /// </summary>
    public static class WishingWellCommonDef
    {
        public static readonly Color ThemeSelectedColor = Color.white;
        public static readonly Color ThemeUnSelectedColor = new Color32(0x9a, 0x9a, 0x9a, 0xff);
    }
}
