using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// What the spirit screens show alike: a spirit's name coloured by its quality, and the icon
    /// of the skill a leading spirit lends.
    /// </summary>
    public static class SpiritCommonDef
    {
        /// <summary>Name colours by quality, from the lowest; a higher quality takes the last.</summary>
        private static readonly Color32[] s_QualityColors =
        {
            new Color32(255, 255, 255, 255),
            new Color32(88, 208, 68, 255),
            new Color32(59, 165, 255, 255),
            new Color32(200, 92, 255, 255),
            new Color32(255, 150, 30, 255),
        };

        public static void SetSpiritNameColor(UILabel label, eSpiritQuality quality)
        {
            label.color = s_QualityColors[Mathf.Min((int)quality, s_QualityColors.Length - 1)];
        }

        public static string GetSpiritTakeSkillIconName(eSpiritSkillType type)
        {
            return string.Format("spirit_skill_{0}", (byte)type);
        }
    }
}
