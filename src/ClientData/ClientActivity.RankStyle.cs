using UnityEngine;

namespace ClientData
{
    /// <summary>
    /// How the activity rankings write a rank: the first three larger and in gold, silver and
    /// bronze, the others plain.
    /// </summary>
    public partial class ClientActivity
    {
        public const int commonRankSize = 24;
        public const int firRankSize = 32;
        public const int secRankSize = 28;
        public static readonly Color firColor = new Color(1f, 0.84f, 0f);
        public static readonly Color secColor = new Color(0.75f, 0.75f, 0.75f);
        public static readonly Color thirdColor = new Color(0.8f, 0.5f, 0.2f);
        public static readonly Color commonColor = Color.white;
    }
}
