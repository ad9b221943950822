using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The currency bar at the top of a full-screen window: its close button, the title (icon and
    /// text) and the coin counters that a window shows or hides for what it sells.
    /// </summary>
    public class UI_CommonCurrency : MonoBehaviour
    {
        public GameObject BtnClose;
        public UISprite SpriteIcon;
        public UILabel LabelDes;
        public GameObject ObjSakuraCoin;
        public GameObject ObjRainbowCoin;
        public GameObject ObjGemStar;
        public GameObject ObjGoldStar;
    }
}
