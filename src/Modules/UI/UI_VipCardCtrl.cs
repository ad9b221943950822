/*
 * Drives one VIP animation card. It shows the icon and the sex-specific name from its config, and
 * whether the current VIP row unlocks the card. For an unlocked card it shows a use or a stop
 * button, depending on whether the player is using it. Clicks on the card and its two buttons go
 * to an IHandler given in Init, and that handler later calls Reset to change the selected and
 * in-use display. Unlock checks parse per-type index lists from VIP config rows, and the locked
 * label names the first row in table order that lists the card.
 */
using System;
using ClientData;
using Common;
using Hotfix.Utility;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_VipCardCtrl : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnClick(UI_VipCardCtrl w);
            void UseAnim(UI_VipCardCtrl w);
            void StopAnim(UI_VipCardCtrl w);
        }

        [SerializeField] UITextureEx m_bg;
        [SerializeField] UILabel m_labelName;
        [SerializeField] UITexture m_textureIcon;

        [SerializeField] GameObject m_objUnlocked;
        [SerializeField] GameObject m_buttonUse;
        [SerializeField] GameObject m_buttonStop;
        [SerializeField] GameObject m_objSelected;

        [SerializeField] GameObject m_objLocked;
        [SerializeField] UILabel m_labelUnlockVIP;

        IHandler m_handler;

        Item_t_vip_animation m_config;

        ImageAssetItem m_asset;

        public EBeautifySetting type;

        public Item_t_vip_animation Config => m_config;

        /// <summary>
        /// Scans the VIP rows in table order and returns the first one whose column for the card's
        /// type lists config.f_Index, or null if none does. Example: a row's f_ShowEffect parses to
        /// {2, 5} and the config is a ShowEffect with f_Index 5, so that row is returned. An
        /// unknown type is logged once per row, and that row is skipped.
        /// </summary>
        static Item_t_vip GetUnlockedVip(Item_t_vip_animation config)
        {
            for (int i = 0; i < Config_t_vip.Singleton.Array.Length; i++)
            {
                var t = Config_t_vip.Singleton.Array[i];

                string temp = null;
                switch (config.f_Type)
                {
                    case (byte)EBeautifySetting.RoomAction:
                        temp = t.f_RoomAction;
                        break;
                    case (byte)EBeautifySetting.ShowAction:
                        temp = t.f_ShowAction;
                        break;
                    case (byte)EBeautifySetting.ShowEffect:
                        temp = t.f_ShowEffect;
                        break;
                    default:
                        Debug.LogError("Unknown type: " + config.f_Type);
                        break;
                }

                if (!string.IsNullOrEmpty(temp))
                {
                    if (Array.FindIndex(GameHelper.ParseUIntArray(temp), a => a == config.f_Index) > -1)
                    {
                        return t;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same list check, but only against the player's current VIP row from ClientVIP. An
        /// unknown type or an empty list counts as locked.
        /// </summary>
        static bool Unlocked(Item_t_vip_animation config)
        {
            string unlockString;
            
            Item_t_vip vip = ClientVIP.Singleton.Config;

            switch (config.f_Type)
            {
                case (byte)EBeautifySetting.RoomAction:
                    unlockString = vip.f_RoomAction;
                    break;
                case (byte)EBeautifySetting.ShowAction:
                    unlockString = vip.f_ShowAction;
                    break;
                case (byte)EBeautifySetting.ShowEffect:
                    unlockString = vip.f_ShowEffect;
                    break;
                default:
                    unlockString = null;
                    Debug.LogError("Unknown type: " + config.f_Type);
                    break;
            }

            return !string.IsNullOrEmpty(unlockString)
                && Array.FindIndex(GameHelper.ParseUIntArray(unlockString), a => a == config.f_Index) > -1;
        }

        public UI_VipCardCtrl Instantiate(Transform parent)
        {
            return Instantiate<UI_VipCardCtrl>(parent);
        }

        /// <summary>
        /// Assigning onClick replaces any earlier delegate, so each of the three objects forwards
        /// to a single method here.
        /// </summary>
        void Awake()
        {
            m_bg.SetMainTexture("CommonTex/", "ItemBG_7");

            UIEventListener.Get(gameObject).onClick = OnClickObj;
            UIEventListener.Get(m_buttonUse).onClick = OnClickButtonUse;
            UIEventListener.Get(m_buttonStop).onClick = OnClickButtonStop;
        }

        /// <summary>
        /// Clicks that arrive before Init are ignored, because m_handler is still null. The same
        /// holds for the two handlers below.
        /// </summary>
        void OnClickButtonStop(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.StopAnim(this);
            }
        }

        void OnClickButtonUse(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.UseAnim(this);
            }
        }

        void OnClickObj(GameObject obj)
        {
            if (m_handler != null)
            {
                m_handler.OnClick(this);
            }
        }


        /// <summary>
        /// Must be called after instantiation. It stores the handler that receives all clicks, and
        /// it derives type, which the in-use check uses.
        /// </summary>
        public void Init(Item_t_vip_animation config, IHandler handler)
        {
            m_config = config;
            m_handler = handler;

            type = Config_t_vip_animation.Singleton.GetType(config);

            const string dirTemplate1 = "VIPIcon/Cards/EnterRoom/{0}/";
            const string dirTemplate2 = "VIPIcon/Cards/SelectBeautyEffect/";

            string preLoadString = "";
            bool isBoy = ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
            // Room and show actions load from a sex-specific folder, and show effects load from a
            // shared one. Unlike the static lookups, an unknown type throws here, before the icon
            // is requested and before any state below is set.
            switch (config.f_Type)
            {
                case (byte)EBeautifySetting.RoomAction:
                case (byte)EBeautifySetting.ShowAction:
                    preLoadString = string.Format(dirTemplate1, isBoy ? "Male" : "Female");
                    break;
                case (byte)EBeautifySetting.ShowEffect:
                    preLoadString = dirTemplate2;
                    break;
                default:
                    throw new InvalidOperationException("Unknown type: " + config.f_Type);
            }
            
            // The icon is applied when the asynchronous load finishes. The asset is released in
            // OnDestroy.
            m_asset = new ImageAssetItem(preLoadString, config.f_Icon);
            m_asset.Load(() =>
            {
                m_textureIcon.mainTexture = m_asset.TexObject;
            });
            
            m_labelName.text = isBoy ? config.f_MaleName : config.f_FemaleName;
            
            bool unlocked = Unlocked(config);
            m_objLocked.SetActive(!unlocked);
            m_objUnlocked.SetActive(unlocked);

            // Only unlocked cards get a use or stop button. Locked cards instead show which VIP
            // row unlocks them.
            if (unlocked)
            {
                bool isUsing = ClientPlayer.Singleton.isUsed(type, config.f_Index);
                m_buttonUse.SetActive(!isUsing);
                m_buttonStop.SetActive(isUsing);
            }
            else
            {
                m_labelUnlockVIP.text = GetUnlockString();
            }
        }

        private string GetUnlockString()
        {
            var vip = GetUnlockedVip(m_config);

            if (vip == null)
            {
                return Localization.Get("永不解锁");
            }
            else
            {
                return string.Format(Localization.Get("VIP{0}解锁"), vip.f_VIP);
            }
        }

        /// <summary>
        /// Called by the handler to redraw the card. Use and Stop are always shown opposite to each
        /// other, as in Init.
        /// </summary>
        public void Reset(bool selected, bool isUsing)
        {
            m_objSelected.SetActive(selected);
            m_buttonUse.SetActive(!isUsing);
            m_buttonStop.SetActive(isUsing);
        }

        void OnDestroy()
        {
            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
        }
    }
}
