/*
 * Shows a small floating tip for a currency or item icon: the amount the player holds, a
 * description, and for spirit power only a recovery countdown. Other code drives it through three
 * messenger events: "ShowLittleTips" fills and places the panel, "HideLittleTips" fades it out,
 * and "Str_GetSpriteRolePowerInfoRes" refreshes the text and countdown in place. Amounts are read
 * live from the player, item, idol and spirit singletons, chosen by the icon's sprite name. The
 * show call stores the description and the countdown state in fields so that the later refresh can
 * rebuild the same text.
 */
using System;
using UnityEngine;
using Common;
using UnityGMClient.Network.Utility;
using ClientData;
using Common.Messenger;

namespace Modules.UI
{
   public class UI_LittleTipsWnd : MonoBehaviour
   {
        [SerializeField]
        public GameObject m_body;
        [SerializeField]
        UILabel m_LabelTips;
        [SerializeField]
        UILabel m_LabelTitle;
        [SerializeField]
        UI_LabelCountDown m_LabelLeftTime;
        [SerializeField]
        UISprite m_SpriteIcon;
        [SerializeField]
        UISprite m_SpriteBack;
        [SerializeField]
        TweenAlpha m_TweenAlpha;

        /// <summary>
        /// Set only by LeftTimes: true for the "new/spirit_power" icon, false for every other icon.
        /// GetSpriteRolePowerInfoRes reads the value left by the last show.
        /// </summary>
        bool showLeftTime;
        private int leftTime;
        /// <summary>
        /// Kept from the last show so GetSpriteRolePowerInfoRes can rebuild the label text without
        /// the caller sending the description again.
        /// </summary>
        private string des;

        /// <summary>
        /// Localized countdown format. It is filled only on the spirit power path, so for other
        /// icons it keeps its previous value, but it is not shown for them.
        /// </summary>
        string strleftTime = "";

        private void Awake()
        {
            AddEvent();
        }


        /// <summary>
        /// These listeners are added in Awake and removed in OnDestroy through RemoveEvent with the
        /// same names and delegates. Any new message must be added to both lists, or a destroyed
        /// window keeps receiving calls.
        /// </summary>
        private void AddEvent()
        {
       
            Messenger<UISprite, string, string, Vector3>.AddListener("ShowLittleTips", ShowLittleTips);
            Messenger.AddListener("HideLittleTips", HideLittleTips);
            Messenger.AddListener("Str_GetSpriteRolePowerInfoRes", GetSpriteRolePowerInfoRes);

        }

        private void RemoveEvent()
        {
            Messenger<UISprite, string, string, Vector3>.RemoveListener("ShowLittleTips", ShowLittleTips);
            Messenger.RemoveListener("HideLittleTips", HideLittleTips);
            Messenger.RemoveListener("Str_GetSpriteRolePowerInfoRes", GetSpriteRolePowerInfoRes);
        }

        /// <summary>
        /// Activates the panel at the world position it is given, fills in the amount, description
        /// and title, copies the caller's icon scaled to a fixed height, sizes the background, and
        /// fades in.
        /// </summary>
        void ShowLittleTips(UISprite _icon,string _title, string _des,Vector3 _pos)
        {
            m_body.SetActive(true);
            m_body.transform.position = _pos;
            des = _des;

            // GetGoodsCount must run before LeftTimes. For spirit power it may reset the recovery
            // time to 0 first, so the leftTime computed next is no longer positive (given a
            // positive server time) and the countdown is hidden.
            m_LabelTips.text = string.Format("{0}\n{1}", GetGoodsCount(_icon.spriteName),_des);
            LeftTimes(_icon.spriteName);
            if (showLeftTime && leftTime > 0)
            {
                m_LabelLeftTime.Show(strleftTime, leftTime,false);

                // The handler is assigned, not added, so repeated shows leave only one broadcast
                // on finish.
                m_LabelLeftTime.onFinished = delegate {
                    Messenger.Broadcast("Str_SpriteRecoveryTime");
                };
            }
            else
            {
                m_LabelLeftTime.Hide();
            }
            m_SpriteIcon.atlas = _icon.atlas;
            m_SpriteIcon.spriteName = _icon.spriteName;

            m_SpriteIcon.MakePixelPerfect();
            // Scales the icon to 38 pixels high and keeps its aspect ratio. For example, a 76×50
            // source gives f = 2, so the result is 38 high and (int)(50 / 2) = 25 wide.
            float f = _icon.height / 38.0f;
            m_SpriteIcon.height = 38;
            m_SpriteIcon.width =(int)( _icon.width / f);
            m_LabelTitle.text = _title;
            // The background is the tips label height plus 60, plus 20 more when the countdown row
            // shows. A 40-pixel label gives 100 without a countdown and 120 with one.
            int lefttimeHeight = (showLeftTime && leftTime > 0) ? 20 : 0;
            m_SpriteBack.height = m_LabelTips.height + 60 + lefttimeHeight;

            m_TweenAlpha.PlayForward();
        }

        /// <summary>
        /// Maps a sprite name to the amount the player owns. Some names read role fields directly;
        /// others count items by ID or by a consume item type. Any name not listed returns 0.
        /// </summary>
        uint GetGoodsCount(string iconName)
        {
            uint count = 0;
            switch (iconName)
            {
                case "new/gold":
                    count = CSingleton<ClientPlayer>.Singleton.RoleInfo.GoldCount;
                    break;
                case "new/gem":
                    count = CSingleton<ClientPlayer>.Singleton.RoleInfo.GemCount;
                    break;
                case "new/redgem":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(91);
                    break;
                case "starStone":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(6);
                    break;
                case "new/heart":
                    count = CSingleton<ClientPlayer>.Singleton.RoleInfo.Apt;
                    break;
                case "gemStar":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(9);
                    break;
                case "new/pt":
                    count = CSingleton<ClientPlayer>.Singleton.RoleInfo.PtCount;
                    break;
                case "goldStar":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(8);
                    break;
                case "spiritStone":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(12);
                    break;
                case "new/s_group_c_little":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(13);
                    break;
                case "spirit_ball":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(104);
                    break;
                case "new/coin1_small":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(11);
                    break;
                case "new/coin2_small":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(10);
                    break;
                case "sprite_hatch_coin":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(15);
                    break; 
                case "Idol_icon":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(16);
                    break; 
                case "lovetree_water_small":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(18);
                    break; 
                case "sakuraCoin":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(19);//少女邦邦
                    break;
                case "keycoin":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.IllustrationCion));//钥石
                    break;
                case "energy":
                    count = CSingleton<ClientIdol>.Singleton.IdolRoadInfo.m_daily.m_nLeftPoint;//奇幻工坊体力
                    break;
                case "fishcoin":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(93);//2月活动钓鱼币
                    break;
                case "new/courtyard_glod":
                    count = CSingleton<ClientPlayer>.Singleton.RoleInfo.HomeCoinCount;//庭院币
                    break;
                case "item_shining_heart":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(125);//闪光之心
                    break;
                case "rainbowCoin":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.RainbowCoin));//奇幻币
                break;
                case "new/family":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Family));//家族资金
                    break;
                case "icon_flower_lamp":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(135);//花火
                    break;
                // Besides returning the current spirit power, this case has a side effect. When
                // power has reached the recovery limit in the first spirit fight constant row, it
                // zeroes the recovery time, so no countdown is offered for a full bar.
                case "new/spirit_power":
                    count = CSingleton<ClientSpirit>.Singleton.SpiritTrainerInfo.m_nPower;//精灵体力
                    if (Config_t_spirit_fight_constant.Singleton.Array[0].f_FightRecoverLimt <= count)
                    {
                        CSingleton<ClientSpirit>.Singleton.SetRecoveryTime(0);
                    }
                    break;
                case "new/item_world_epistar":
                    count = CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.TheCrystalSource));//闪晶之源
                    break;
                default:
                    break;
            }
            return count;
        }

        /// <summary>
        /// Decides whether the countdown row applies and computes the seconds left. For example, a
        /// recovery time of 1000 against a saved server time of 940 gives leftTime = 60. Only
        /// spirit power has a countdown.
        /// </summary>
        void LeftTimes(string iconName)
        {
            switch (iconName)
            {
                case "new/spirit_power":
                    showLeftTime = true;
                    leftTime = CSingleton<ClientSpirit>.Singleton.RecoveryTime - CSingleton<ClientPlayer>.Singleton.SavedServerTime;//精灵体力
                    // The format has two placeholders that UI_LabelCountDown.Show fills in.
                    strleftTime = Localization.Get("恢复体力：{0}:{1}");
                    break;
                default:
                   showLeftTime = false;
                    break;
            }
        }

        /// <summary>
        /// Only reverses the alpha tween. m_body stays active and is reactivated and moved on the
        /// next show.
        /// </summary>
        void HideLittleTips()
        {
            m_TweenAlpha.PlayReverse();
        }

        void OnDestroy()
        {
            RemoveEvent();
        }

        /// <summary>
        /// Handles a spirit power response while the tip may be open. It recomputes leftTime and
        /// the label from the current spirit power and the stored description, then shows or hides
        /// the countdown as ShowLittleTips does, using the showLeftTime left by the last show.
        /// </summary>
        void GetSpriteRolePowerInfoRes()
        {
            leftTime = CSingleton<ClientSpirit>.Singleton.RecoveryTime - CSingleton<ClientPlayer>.Singleton.SavedServerTime;//精灵体力
            m_LabelTips.text = string.Format("{0}\n{1}", GetGoodsCount("new/spirit_power"), des);
            if (showLeftTime && leftTime > 0)
            {
                m_LabelLeftTime.Show(strleftTime, leftTime,false); 
                m_LabelLeftTime.onFinished = delegate {
                    Messenger.Broadcast("Str_SpriteRecoveryTime");
                };
            }
            else
            {
                m_LabelLeftTime.Hide();
            }
            // Unlike ShowLittleTips, this height check looks only at leftTime and not at
            // showLeftTime.
            var lefttimeHeight = (leftTime > 0) ? 20 : 0;
            m_SpriteBack.height = m_LabelTips.height + 60 + lefttimeHeight;
        }
    }
}
