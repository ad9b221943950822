/*
 * Shows and edits the local player's profile: name with an optional wedding ring effect, VIP icon,
 * level and experience, ID, popularity and wealth, signature, city, birthday and star sign, mood,
 * head frame, head photo, badges, achievements and photo slots. Awake wires the click and submit
 * handlers and subscribes Reset to two messenger events, so the whole view is rebuilt from
 * ClientPlayer and the related singletons whenever a change response arrives. Signature and city
 * edits are filtered, cut to a length limit and sent to the server; Reset then redraws when the
 * response comes back. The ring, head frame and mood images load asynchronously, and their
 * callbacks assign textures or re-lay the name row once loading finishes. OnDestroy removes the
 * messenger subscriptions and releases the loaded effects and images.
 */
using ClientData;
using Common;
using Common.Messenger;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using static Modules.UI.UI_PersonalInfoNewWnd;

namespace Modules.UI
{
    /// <summary>
    /// The serialized fields below are set in the inspector, and Awake uses most of them without
    /// null checks, so each must be assigned before the widget wakes.
    /// </summary>
    public class UIInfoCtrl_Info : UI_BaseWidget
    {
        [SerializeField]
        private UILabel m_labelName;

        /// <summary>
        /// Parent transform for the instantiated ring effect, which ShowRing places under it.
        /// </summary>
        [SerializeField]
        private GameObject m_RingEffect;

        /// <summary>
        /// Template cell that Reset clones once per badge.
        /// </summary>
        [SerializeField]
        private UI_CellBadge badgeIcon;

        /// <summary>
        /// Holds the cloned badge cells; ResetName shows or hides this grid's parent object.
        /// </summary>
        [SerializeField]
        private UIGrid badgeParent;

        [SerializeField]
        private UILabel m_labelLevel;

        [SerializeField]
        private UILabel m_labelExp;

        [SerializeField]
        private UILabel m_labelID;

        [SerializeField]
        private UILabel m_labelRenqi;

        [SerializeField]
        private UILabel m_labelHaoqi;

        [SerializeField]
        private UILabel m_labelSign;

        [SerializeField]
        private UILabel m_labelBirthday;

        [SerializeField]
        private UILabel m_labelCity;

        [SerializeField]
        private UILabel m_labelStar;

        [SerializeField]
        private UISprite m_spriteStar;

        [SerializeField]
        private UILabel m_labelMood;

        [SerializeField]
        private UITexture m_TxMood;

        /// <summary>
        /// 人物头像
        /// </summary>
        [SerializeField]
        private UITexture m_PlayerHeadIconTex;

        /// <summary>
        /// 玩家头像框
        /// </summary>
        [SerializeField]
        private UITexture m_PlayerHeadFrame;

        /// <summary>
        /// 玩家VIP等级
        /// </summary>
        [SerializeField]
        private UISprite m_SpriteVip;

        /// <summary>
        /// 名字后面的箭头
        /// </summary>
        [SerializeField]
        private GameObject m_buttonChangeName;

        /// <summary>
        /// 生日后面的箭头
        /// </summary>
        [SerializeField]
        private UISprite m_buttonChangeBirthday;

        /// <summary>
        /// Submitting this input runs OnCitySubmit.
        /// </summary>
        [SerializeField]
        private UIInput m_CityInput;

        /// <summary>
        /// Submitting this input runs OnSignSubmit.
        /// </summary>
        [SerializeField]
        private UIInput m_SignInput;

        /// <summary>
        /// 修改面板
        /// </summary>
        [SerializeField]
        private UIPanel m_ChangePanel;

        /// <summary>
        /// 修改手机头像
        /// </summary>
        [SerializeField]
        private UISprite m_SpriteChangeHead;

        /// <summary>
        /// 修改头像框
        /// </summary>
        [SerializeField]
        private UISprite m_SpriteChangeHeadFrame;

        /// <summary>
        /// 成就
        /// </summary>
        [SerializeField]
        private UIInfoCtrl_Achievement m_Achievement;

        /// <summary>
        /// 相册
        /// </summary>
        [SerializeField]
        private GameObject m_photoPanel;

        /// <summary>
        /// Photo strip, filled once in Start.
        /// </summary>
        [SerializeField]
        private UIInfoCtrl_Photo m_Photo;

        [SerializeField]
        private UISprite m_spriteMorePhoto;

        /// <summary>
        /// 显示徽章icon的列表
        /// </summary>
        List<UI_CellBadge> m_CurrBadgeList = new List<UI_CellBadge>();

        /// <summary>
        /// Created the first time a nonzero VIP level is shown, then reused; a level of 0 is
        /// applied to it rather than destroying it.
        /// </summary>
        private UI_VIPIcon vipIcon = null;

        /// <summary>
        /// Live ring instance; null when no ring is shown. Whether it is null decides the layout in
        /// RingAndChangeNamePos.
        /// </summary>
        private GameObject ring = null; // 戒指
        /// <summary>
        /// Ring effect asset. Non-null once a load has started, which makes ResetName reposition
        /// instead of loading again.
        /// </summary>
        private EffectAssetItem effectRing;

        /// <summary>
        /// Icon image released by ClearTxIcon.
        /// </summary>
        private ImageAssetItem m_IconElem;

        // 签名限制字数
        private int m_SignMaxCharLength = 30;

        // 地址限制字数
        private int m_CityMaxCharLength = 12;

        /// <summary>
        /// Handlers are registered once here. The three Messenger subscriptions are paired with
        /// removals in OnDestroy so no callback stays registered on this widget after it is
        /// destroyed. InitAchievementItemList runs here so Reset can read PerAchievementItemList.
        /// </summary>
        private void Awake()
        {
            UIEventListener.Get(m_buttonChangeName).onClick = this.OnClickChangeName;
            // Both the info-change and the nickname-change responses rebuild the whole view
            // through Reset.
            Messenger.AddListener("ChangeInfoRes", this.Reset);
            Messenger.AddListener("ChangeNickNameResHandle", this.Reset);
            Messenger<PhotoItem>.AddListener("OnHeadIconChange", OnHeadIconChange);
            EventDelegate.Add(m_SignInput.onSubmit, OnSignSubmit);
            EventDelegate.Add(m_CityInput.onSubmit, OnCitySubmit);
            UIEventListener.Get(m_SpriteVip.cachedGameObject).onClick = ClickOpenVIP;
            UIEventListener.Get(m_spriteMorePhoto.cachedGameObject).onClick = ClickMorePhoto;
            // Tapping the head opens m_ChangePanel; tapping the panel itself or either of its two
            // choices closes it again.
            UIEventListener.Get(m_PlayerHeadIconTex.cachedGameObject).onClick = ClickPlayerHead;
            UIEventListener.Get(m_ChangePanel.cachedGameObject).onClick = ClickChangePanel;
            UIEventListener.Get(m_SpriteChangeHead.cachedGameObject).onClick = ClickChangeHead;
            UIEventListener.Get(m_SpriteChangeHeadFrame.cachedGameObject).onClick = ClickChangeHeadFrame;
            CSingleton<ClientHonor>.Singleton.InitAchievementItemList();
        }

        /// <summary>
        /// 签名变化时候
        /// </summary>
        private void OnSignSubmit()
        {
            // Sends a new signature only when the typed text differs from the stored one. An empty
            // signature is not rejected here, unlike an empty city.
            RoleInfoData data = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            string _value = m_SignInput.value;
            if (_value != data.Signature)
            {
                string sensitiveWord = string.Empty;
                //检查不符之后的
                if (FilterSensitiveWords.IsContainSensitiveWords(ref _value, out sensitiveWord))
                {
                    m_SignInput.value = _value;
                }
                //处理过长
                m_SignInput.value = CommonFunc.GetStringByLength(_value, m_SignMaxCharLength);
                _value = m_SignInput.value;
                //发送
                GameMsg_C2S_ChangeSignature req = new GameMsg_C2S_ChangeSignature();
                req.m_strChangeSignature = _value;
                CSingleton<ClientPlayer>.Singleton.SendMsgChangeSignature(req);
            }
        }

        private void OnCitySubmit()
        {
            // Same flow as OnSignSubmit with the limit m_CityMaxCharLength, except that an empty
            // input is ignored and nothing is sent.
            RoleInfoData data = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            string _value = m_CityInput.value;
            if (!string.IsNullOrEmpty(_value) && _value != data.City)
            {
                string sensitiveWord = string.Empty;
                //检查不符之后的
                if (FilterSensitiveWords.IsContainSensitiveWords(ref _value, out sensitiveWord))
                {
                    m_CityInput.value = _value;
                }
                //处理过长
                m_CityInput.value = CommonFunc.GetStringByLength(_value, m_CityMaxCharLength);
                _value = m_CityInput.value;
                //发送
                GameMsg_C2S_ChangeRoleCity req = new GameMsg_C2S_ChangeRoleCity();
                req.m_strChangeCity = _value;
                CSingleton<ClientPlayer>.Singleton.SendMsgChangeCity(req);
            }
        }

        /// <summary>
        /// Uses the fixed count of four slots that ResetMine applies when isOnUI is true.
        /// </summary>
        private void Start()
        {
            m_Photo.ResetMine(true);
        }

        private void OnDestroy()
        {
            // Removes the same three subscriptions Awake added, then releases the ring asset and
            // its instance, hides the badge cells and the achievement view, and frees the mood and
            // head frame images.
            Messenger.RemoveListener("ChangeInfoRes", this.Reset);
            Messenger.RemoveListener("ChangeNickNameResHandle", this.Reset);
            Messenger<PhotoItem>.RemoveListener("OnHeadIconChange", OnHeadIconChange);
            if (effectRing != null)
            {
                effectRing.Destroy();
                effectRing = null;
            }

            if (ring != null)
            {
                GameObject.Destroy(ring);
                ring = null;
            }
            // Badge cells are only hidden here; Reset is where they are destroyed.
            for (int i = 0, count = m_CurrBadgeList.Count; i < count; ++i)
            {
                m_CurrBadgeList[i].Hide();
            }
            m_Achievement.HideUI();
            ClearMood();
            ClearHeadFrame();
        }

        private void OnClickChangeName(GameObject go)
        {
            UI_FixNameWnd.CreateUI(false);
        }

        public void OnDisable()
        {
        }

        public void OnEnable()
        {
            // Re-lays the name row on each enable, so the ring is dropped if the player is no
            // longer married and the change-name button follows the current name width.
            RoleInfoData playerInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            bool isMarried = CSingleton<ClientCouple>.Singleton.IsMarried;
            RingAndChangeNamePos(playerInfo.VipLevel, isMarried);
        }

        public void Reset()
        {
            // Rebuilds every displayed field from the singletons. Because it runs again on each
            // change response, each step overwrites or clears what an earlier call left: the VIP
            // icon is reused, mood and head frame are cleared before reloading, and badge cells
            // are destroyed before new ones are made.
            RoleInfoData playerInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            List<uint> list = CSingleton<ClientBlindBox>.Singleton.ListBadge;
            bool isHaveBadge = CSingleton<ClientBlindBox>.Singleton.IsHaveBadge;

            m_labelID.text = playerInfo.RoleID.ToString();
            // A nonzero level creates the VIP icon once, at 0.7 scale and offset (3, -3) under
            // m_SpriteVip, and later only updates its level.
            if (playerInfo.VipLevel != 0)
            {
                if (vipIcon == null)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon(playerInfo.VipLevel, m_SpriteVip.cachedTransform, new Vector3(3, -3, 0), 0.7f);
                }
                else
                {
                    vipIcon.SetVipLevel(playerInfo.VipLevel);
                }
            }
            else
            {
                if (vipIcon != null)
                {
                    vipIcon.SetVipLevel(0);
                }
                // Level 0 shows the plain dot sprite on m_SpriteVip in place of a level.
                m_SpriteVip.spriteName = "s_dotVip";
            }

            SetMood(playerInfo.Mood);
            string iconName = ItemCommonDef.GetPlayerFrameName(playerInfo.HeadFrame);
            SetHeadFrame(iconName);
            ResetName();
            int year;
            int month;
            int day;
            // Only month and day are shown; the year is read but not used.
            GameHelper.GetMyBirthday(out year, out month, out day);
            m_labelBirthday.text = string.Format(Localization.Get("{0}月{1}日出生"), month, day);
            SetConstellation();
            // An empty city or signature shows a localized placeholder in both the label and the
            // input. A stored city name is also passed through Localization before display.
            m_labelCity.text = !string.IsNullOrEmpty(playerInfo.City) ? Localization.Get(playerInfo.City) : Localization.Get("保密");
            m_CityInput.value = !string.IsNullOrEmpty(playerInfo.City) ? Localization.Get(playerInfo.City) : Localization.Get("保密");
            m_labelSign.text = !string.IsNullOrEmpty(playerInfo.Signature) ? playerInfo.Signature : Localization.Get("这家伙很懒，什么都没留下。");
            m_SignInput.value = !string.IsNullOrEmpty(playerInfo.Signature) ? playerInfo.Signature : Localization.Get("这家伙很懒，什么都没留下。");

            m_labelRenqi.text = playerInfo.Popularity.ToString();
            m_labelHaoqi.text = playerInfo.Wealth.ToString();

            m_labelLevel.text = playerInfo.Level.ToString();
            m_labelExp.text = GetExpStr();

            for (int i = 0, count = m_CurrBadgeList.Count; i < count; ++i)
            {
                m_CurrBadgeList[i].Hide();
                GameObject.Destroy(m_CurrBadgeList[i].gameObject);
            }
            m_CurrBadgeList.Clear();
            if (isHaveBadge)
            {
                // Each call instantiates a new cell for every badge and appends it to
                // m_CurrBadgeList. Cells from earlier calls are destroyed above.
                for (int i = 0, count = list.Count; i < count; ++i)
                {
                    UI_CellBadge _badge = GameObject.Instantiate<GameObject>(badgeIcon.gameObject, badgeParent.transform).GetComponent<UI_CellBadge>();
                    _badge.Show(list[i].ToString());
                    m_CurrBadgeList.Add(_badge);
                }
            }

            // Achievements come from the list that Awake initialized through ClientHonor.
            List<PernalShowAchievementItem> listAchievement = CSingleton<ClientHonor>.Singleton.PerAchievementItemList;
            m_Achievement.ResetAchievement(listAchievement);

            // The head photo arrives later through OnHeadIconChange; the photo panel is shown or
            // hidden by the function switch.
            ResetIcon();
            CheckIsPhotoOpen();
        }

        private float GetExpProgress()
        {
            // Fraction of the way from the current level's experience threshold to the next one.
            // Example: thresholds 100 and 300 with Exp 200 give (200 - 100) / (300 - 100) = 0.5.
            // When no config exists for the next level, it returns 1.
            uint level = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level;
            Item_t_level currLevel = Config_t_level.Singleton.GetConfig(level);
            Item_t_level nextLevel = Config_t_level.Singleton.GetConfig(level + 1);

            if (nextLevel != null)
            {
                return (float)(CSingleton<ClientPlayer>.Singleton.RoleInfo.Exp - currLevel.f_RoleExp) / (nextLevel.f_RoleExp - currLevel.f_RoleExp);
            }
            return 1f;
        }

        private string GetExpStr()
        {
            // Formats Exp over the next level's threshold, such as 250/300. At the top level,
            // where no next config exists, Exp is shown over itself, such as 900/900.
            uint level = CSingleton<ClientPlayer>.Singleton.RoleInfo.Level;
            Item_t_level nextLevel = Config_t_level.Singleton.GetConfig(level + 1);

            string expStr = "";
            if (nextLevel == null)
            {
                expStr = string.Format("{0}/{1}", CSingleton<ClientPlayer>.Singleton.RoleInfo.Exp, CSingleton<ClientPlayer>.Singleton.RoleInfo.Exp);
            }
            else
            {
                expStr = string.Format("{0}/{1}", CSingleton<ClientPlayer>.Singleton.RoleInfo.Exp, nextLevel.f_RoleExp);
            }
            return expStr;
        }

        private void SetMood(uint moodId)
        {
            // ClearMood runs first, so m_MoodElem is null at the check below and a fresh image is
            // loaded on each call. If moodId has no config, the mood texture stays empty and the
            // label keeps its previous text.
            ClearMood();
            Item_t_mood mood = Config_t_mood.Singleton.GetConfig(moodId);
            if (mood != null)
            {
                // The configured color value is placed directly before the mood name in the label
                // text.
                m_labelMood.text = string.Format("{0}{1}", mood.f_Moodcolor, mood.f_Name);
                if (m_MoodElem == null)
                {
                    m_MoodElem = new ImageAssetItem("Personal/Mood", mood.f_IconName);

                    // The texture is assigned only when the asynchronous load completes.
                    m_MoodElem.Load(() =>
                    {
                        m_TxMood.mainTexture = m_MoodElem.TexObject;
                    });
                }
            }
        }

        /// <summary>
        /// Mood image owned by this widget; ClearMood destroys it and empties m_TxMood.
        /// </summary>
        ImageAssetItem m_MoodElem;
        public void ClearMood()
        {
            if (m_MoodElem != null)
            {
                m_MoodElem.Destroy();
                m_MoodElem = null;
                m_TxMood.mainTexture = null;
            }
        }

        /// <summary>
        /// Head frame image, with the same create, load and clear cycle as m_MoodElem.
        /// </summary>
        ImageAssetItem m_HeadFrame;
        private void SetHeadFrame(string name)
        {
            // Clearing first means each call loads a fresh frame from ItemIcon/ by the name that
            // Reset or ResetHeadFrame resolves from HeadFrame.
            ClearHeadFrame();

            if (m_HeadFrame == null)
            {
                m_HeadFrame = new ImageAssetItem("ItemIcon/", name);

                m_HeadFrame.Load(() =>
                {
                    m_PlayerHeadFrame.mainTexture = m_HeadFrame.TexObject;
                });
            }
        }

        public void ClearHeadFrame()
        {
            if (m_HeadFrame != null)
            {
                m_HeadFrame.Destroy();
                m_HeadFrame = null;
                m_PlayerHeadFrame.mainTexture = null;
            }
        }

        private void SetConstellation()
        {
            int year;
            int month;
            int day;
            GameHelper.GetMyBirthday(out year, out month, out day);
            GameHelper.Constellation cons = GameHelper.GetConstellation(month, day);
            m_labelStar.text = GameHelper.GetConstellationName(cons);
            m_spriteStar.spriteName = "constellation_" + (int)cons;
        }

        public void ResetName()
        {
            // The ring is shown only when the player is married and a ring level is in use. If the
            // effect has not been loaded yet, ShowRing loads it and lays out the row in its
            // callback; otherwise the row is laid out now.
            RoleInfoData playerInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            m_labelName.text = playerInfo.RoleName;
            bool isMarried = CSingleton<ClientCouple>.Singleton.IsMarried;
            if (isMarried && CSingleton<ClientCouple>.Singleton.ringManager.currentUsedLevel != 0)
            {
                if (effectRing == null)
                {
                    ShowRing(playerInfo.VipLevel);
                }
                else
                {
                    RingAndChangeNamePos(playerInfo.VipLevel, isMarried);
                }
            }
            else
            {
                RingAndChangeNamePos(playerInfo.VipLevel, isMarried);
            }

            bool isHaveBadge = CSingleton<ClientBlindBox>.Singleton.IsHaveBadge;
            // The grid's parent is toggled, so the surrounding container hides together with the
            // badges.
            badgeParent.transform.parent.gameObject.SetActive(isHaveBadge);
        }

        public void ResetMood()
        {
            RoleInfoData playerInfo = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            SetMood(playerInfo.Mood);
        }

        public void ResetHeadFrame()
        {
            string iconName = ItemCommonDef.GetPlayerFrameName(CSingleton<ClientPlayer>.Singleton.RoleInfo.HeadFrame);
            SetHeadFrame(iconName);
        }

        private void ShowRing(ushort vipLevel)
        {
            // Loads the effect named by the ring in use. Assigning effectRing before the load
            // finishes is what stops ResetName from starting a second load.
            effectRing = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Ring, CSingleton<ClientCouple>.Singleton.ringManager.usedRing.data.f_RingEffect);
            effectRing.Load(() =>
            {
                // The instance is parented under m_RingEffect at unit scale and given particle
                // sorting for the UI; the row is re-laid only after the ring exists, because its
                // position depends on ring.
                ring = (GameObject)GameObject.Instantiate(effectRing.Prefab);
                ring.SetActive(true);
                ring.transform.parent = m_RingEffect.transform;
                ring.AddComponent<UISelfParticalEffectAutoSort>();
                ring.transform.localScale = Vector3.one;

                RingAndChangeNamePos(vipLevel, CSingleton<ClientCouple>.Singleton.IsMarried);
            });

        }

        private void RingAndChangeNamePos(ushort vipLevel, bool isMarried)
        {
            // Destroys the ring instance when the player is not married, then lays out the row
            // from m_labelName.width. Example: width 100 with no ring puts the change-name button
            // at x = 125; with a ring, the ring sits 120 to the right of the label's position and
            // the button 50 past the ring's x.
            if (isMarried == false && ring != null)
            {
                GameObject.Destroy(ring);
                ring = null;
            }
            if (ring == null)
            {
                m_buttonChangeName.transform.localPosition = new Vector3(m_labelName.width + 25, 0, 0);
            }
            else
            {
                ring.transform.localPosition = m_labelName.transform.localPosition + Vector3.right * (m_labelName.width + 20);
                m_buttonChangeName.transform.localPosition = new Vector3(ring.transform.localPosition.x + 50, 0, 0);
            }
        }

        private void CheckIsPhotoOpen() 
        {
            // The photo panel is shown only when the photo function switch is open.
            bool isOpen = CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Photo);
            m_photoPanel.SetActive(isOpen);
        }

        void OnHeadIconChange(PhotoItem _data)
        {
            // Reached both from the messenger event and as ResetIcon's load callback. It only
            // assigns the given texture and does not destroy the previous one.
            m_PlayerHeadIconTex.mainTexture = _data.texture;
        }

        private void ResetIcon()
        {
            // Clears any held icon, then requests the photo at index 0 for this player's server
            // and role, delivered through OnHeadIconChange.
            ClearTxIcon();
            RoleInfoData info = CSingleton<ClientPlayer>.Singleton.RoleInfo;
            PhotoLoadHelp.instance.LoadPhotoItem(info.SereverID, info.RoleID, 0, true, true, OnHeadIconChange);
        }

        void ClearTxIcon()
        {
            if(m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_PlayerHeadIconTex.mainTexture = null;
            }
        }

        private void ClickOpenVIP(GameObject go)
        {
            UI_VIPWnd.Create(UI_VIPWnd.Widget.Recharge);
        }

        void ClickMorePhoto(GameObject go)
        {
            // The slot count is the VIP photo count plus one while that count is below
            // ClientVIP.MaxPhotoCount, and the count itself otherwise; for example, a count of 3
            // under the cap opens 4 slots.
            UI_MorePhotoWnd.PhotoData data = new UI_MorePhotoWnd.PhotoData();
            int num = 0;
            ClientVIP clientVip = CSingleton<ClientVIP>.Singleton;
            num = (int)clientVip.Config.f_PhotoNum;
            int showNum = num < ClientVIP.MaxPhotoCount ? num + 1 : num;
            data.m_isSelf = true;
            data.m_ShowNum = showNum;
            UI_MorePhotoWnd.Create(data);
        }

        void ClickPlayerHead(GameObject go)
        {
            m_ChangePanel.cachedGameObject.SetActive(true);
        }

        void ClickChangeHead(GameObject go)
        {
            // Closes the choice panel, then opens the same photo window with the same slot count
            // as ClickMorePhoto.
            m_ChangePanel.cachedGameObject.SetActive(false);
            UI_MorePhotoWnd.PhotoData data = new UI_MorePhotoWnd.PhotoData();
            int num = 0;
            ClientVIP clientVip = CSingleton<ClientVIP>.Singleton;
            num = (int)clientVip.Config.f_PhotoNum;
            int showNum = num < ClientVIP.MaxPhotoCount ? num + 1 : num;
            data.m_isSelf = true;
            data.m_ShowNum = showNum;
            UI_MorePhotoWnd.Create(data);
        }

        void ClickChangeHeadFrame(GameObject go)
        {
            m_ChangePanel.cachedGameObject.SetActive(false);
            // Reads the frame from UI_PersonalInfoNewWnd.roleInfo rather than from ClientPlayer.
            // Frame id 0 marks the default selection and passes null configs; any other id is
            // looked up both as a head frame config and as an item config. m_Have is always 1
            // here.
            bool isDefaultSelect = UI_PersonalInfoNewWnd.roleInfo.HeadFrame == 0 ? true : false;
            uint itemid = UI_PersonalInfoNewWnd.roleInfo.HeadFrame;
            UI_FixHeadFrameWnd.Create(new ClientData.HeadFramData() { m_Have = 1, m_HeadframeConfig = isDefaultSelect ? null : Config_t_Headframe.Singleton.GetConfig(itemid), m_ItemConfig = isDefaultSelect ? null : Config_t_item.Singleton.GetConfig(itemid), isDefault = isDefaultSelect });
        }

        void ClickChangePanel(GameObject go)
        {
            m_ChangePanel.cachedGameObject.SetActive(false);
        }
    }
}
