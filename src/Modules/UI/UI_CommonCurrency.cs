using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    /// <summary>
    /// The currency bar at the top of a full-screen window: its close button, the title (icon and
    /// text) and the coin counters that a window shows or hides for what it sells. The role's gems,
    /// points and gold are shown while the bar is on, and follow each change of the money.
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
        public UILabel LabelGem;
        public UILabel LabelPt;
        public UILabel LabelGold;

        void OnEnable()
        {
            Messenger.AddListener(ClientPlayer.Str_OnRefreshMoney, RefreshMoney);
            RefreshMoney();
        }

        void OnDisable()
        {
            Messenger.RemoveListener(ClientPlayer.Str_OnRefreshMoney, RefreshMoney);
        }

        void RefreshMoney()
        {
            RoleInfoData role = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            LabelGem.text = role.GemCount.ToString();
            LabelPt.text = role.PtCount.ToString();
            LabelGold.text = role.GoldCount.ToString();
        }
    }
}
