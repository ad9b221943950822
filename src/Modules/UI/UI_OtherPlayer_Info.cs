/*
 * Fills a profile panel for another player from the OtherPlayerInfo passed to Reset. Reset sets
 * the labels, sprites and textures in turn and rebuilds the VIP icon, ring effect, badges and
 * achievements. If the info has no photo URLs yet, Reset posts a download request and the head
 * icon and photo area are filled from the reply; otherwise they are filled at once. Both the ring
 * load and the photo download check, when their result arrives, that it still belongs to the
 * current state before applying it. Image and effect assets are destroyed before being replaced,
 * and again through ClearPlayerIcon in OnDestroy.
 */
using ClientData;
using Common;
using Common.Messenger;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_OtherPlayer_Info : MonoBehaviour
    {
        [SerializeField] UISprite m_spriteSex;
        [SerializeField] UILabel m_labelOnLine;
        [SerializeField] UILabel m_labelOffLine;
        [SerializeField] UILabel m_labelName;
        [SerializeField] UILabel m_labelLevel;
        [SerializeField] UILabel m_labelID;
        [SerializeField] UILabel m_labelRenqi;
        [SerializeField] UILabel m_labelHaoqi;
        [SerializeField] UILabel m_labelSign;
        [SerializeField] UILabel m_labelBirthday;
        [SerializeField] UILabel m_labelCity;
        [SerializeField] UILabel m_labelStar;
        [SerializeField] UISprite m_spriteStar;

        [SerializeField] UILabel m_labelMood;
        [SerializeField] UITexture m_TxMood;

        [SerializeField] UITexture m_playerHeadIconTex;
        [SerializeField] UITexture m_PlayerHeadFrame;

        [SerializeField] UISprite m_spriteVipRoot;
        [SerializeField]OtherPlayer_AchievementCtrl m_AchievementCtrl;

        [SerializeField]UIInfoCtrl_Photo m_photo;
        [SerializeField] UIGrid m_gridTag;

        [SerializeField] GameObject m_photoPanel;
        [SerializeField] UISprite m_spriteMorePhoto;

        [SerializeField] private UI_CellBadge badgeIcon;
        [SerializeField] private UIGrid badgeParent;
        /// <summary>
        /// Badge clones made by Reset. They are destroyed and rebuilt on every Reset.
        /// </summary>
        private List<UI_CellBadge> m_CurrBadgeList = new List<UI_CellBadge>();
        private Common.ImageAssetItem m_playerIconAsset;

		/// <summary>
		/// Assigned first thing in Reset, even for null. The photo download callback compares
		/// against it to drop replies meant for an earlier player.
		/// </summary>
		ClientData.OtherPlayerInfo m_roleInfo;

        private List<UI_CellGiftItem> m_widgets;

        /// <summary>
        /// Created the first time a VIP level is shown, then reused by setting its level.
        /// </summary>
        private UI_VIPIcon vipIcon;

        /// <summary>
        /// Ring effect asset. ShowRing and ClearPlayerIcon destroy it and set it back to null.
        /// </summary>
        private EffectAssetItem effectRing;

        /// <summary>
        /// Mood icon asset. SetMood replaces it through ClearMood.
        /// </summary>
        private Common.ImageAssetItem m_MoodElem;
        private Common.ImageAssetItem m_HeadFrame;

        /// <summary>
        /// Ring instance parented under the name label. It is destroyed at the start of every
        /// ShowRing.
        /// </summary>
        private GameObject ring;
        private bool isRingLoading;

        private void Awake()
        {
            // The more-photos sprite opens the photo window for this player.
            UIEventListener.Get(m_spriteMorePhoto.cachedGameObject).onClick = ClickMorePhoto;
        }

        public void Reset(ClientData.OtherPlayerInfo info)
        {
            m_roleInfo = info;
            if (info == null)
            {
                Debug.LogError("info == null");
                return;
            }
            bool isBoy = info.RoleSex == ClientData.Sex_Type.Boy;
            //获取在线状态
            m_spriteSex.spriteName = isBoy ? "sex_0" : "sex_1";
            m_labelOnLine.cachedGameObject.SetActive(info.IsOnline);
            m_labelOffLine.cachedGameObject.SetActive(!info.IsOnline);
            m_labelName.text = m_roleInfo.Name;
            m_labelLevel.text = m_roleInfo.Level.ToString();
            m_labelID.text = m_roleInfo.RoleID.ToString();
            m_labelRenqi.text = info.Popularity.ToString();
            m_labelHaoqi.text = info.Wealth.ToString();
            m_labelSign.text = !string.IsNullOrEmpty(m_roleInfo.Signature)
                ? m_roleInfo.Signature
                : Localization.Get("这家伙很懒，什么都没留下。");
            int _y, _m, _d;
            // Only the month and day are shown. The parsed year is not used here.
            GameHelper.ParseBirthday(info.BirthDay, out _y, out _m, out _d);
            m_labelBirthday.text = string.Format(Localization.Get("{0}月{1}日\n出生"), _m, _d);
            //生日
            m_labelCity.text = !string.IsNullOrEmpty(m_roleInfo.CityName)
                ? Localization.Get(m_roleInfo.CityName)
                : Localization.Get("保密");
            //星座
            SetConstellation();
            SetMood(info.Mood);
            string _frameName = ItemCommonDef.GetPlayerFrameName(info.HeadFrame);
            SetHeadFrame(_frameName);
            bool isHideVIP = info.IsHideVIP;
            //vip
            bool showVipIcon = m_roleInfo.VipLevel != 0;
            // Three cases: a shown level, which creates or updates the icon; a level hidden by the
            // player's setting, which only hides the root; and level 0, which sets an existing
            // icon to 0 and hides the root.
            if (showVipIcon && !isHideVIP)
            {
                m_spriteVipRoot.cachedGameObject.SetActive(true);
                if (vipIcon == null)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon(m_roleInfo.VipLevel, m_spriteVipRoot.cachedTransform,
                        new Vector3(3, -3f, 0), 0.7f);
                }
                else
                {
                    vipIcon.SetVipLevel(m_roleInfo.VipLevel);
                }
            }
            else if (showVipIcon && isHideVIP)
            {
                // The icon object is kept, so a later Reset can reuse it.
                m_spriteVipRoot.cachedGameObject.SetActive(false); 
            }
            else
            {
                if (vipIcon != null)
                {
                    vipIcon.SetVipLevel(0);
                }
                m_spriteVipRoot.cachedGameObject.SetActive(false);
            }
            //搭档
            uint _coupleId = m_roleInfo.CoupleID;
            // ShowRing reads m_roleInfo, so it must run after the assignment above.
            ShowRing();
            //徽章
            for (int i = 0; i < m_CurrBadgeList.Count; i++)
            {
                Destroy(m_CurrBadgeList[i].gameObject);
            }
            m_CurrBadgeList.Clear();
            for (int i = 0; i < m_roleInfo.BadgeList.Count; i++)
            {
                GameObject badge = GameObject.Instantiate(badgeIcon.gameObject, badgeParent.transform);
                UI_CellBadge cell = badge.GetComponent<UI_CellBadge>();
                cell.Show(m_roleInfo.BadgeList[i].ToString());
                m_CurrBadgeList.Add(cell);
            }
            //徽章相关
            m_AchievementCtrl.Reset(info);

            // With no photo URLs, this path returns early and the download reply calls SetHeadIcon
            // and ResetPhoto. If the reply holds no URLs, the list stays empty and the next Reset
            // downloads again.
            if (m_roleInfo.photoData.Count == 0)
            {
                DownLoadPhoto(info.SereverID, info.RoleID);
                return;
            }
            SetHeadIcon();
            ResetPhoto();
        }

        /// <summary>
        /// The ring shows only for a player who is not single, has couple days and a ring. The
        /// effect is reloaded on each call for the current ring.
        /// </summary>
        public void ShowRing()
        {
            if (ring != null)
            {
                Destroy(ring);
                ring = null;
            }
            if (effectRing != null)
            {
                effectRing.Destroy();
                effectRing = null;
            }
            if (!m_roleInfo.IsSingle && m_roleInfo.CoupleDayData != 0 &&
                m_roleInfo.RingID != 0)
            {
                if (effectRing == null)
                {
                    // The effect to load is looked up by RingID in the marry ring config.
                    effectRing =
                        new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Ring,
                            Config_t_marry_ring.Singleton.configDic[m_roleInfo.RingID].f_RingEffect);
                    // Captures this load so the callback can tell whether ShowRing has started
                    // another one since.
                    EffectAssetItem _loading = effectRing;
                    effectRing.Load(() =>
                    {
                        // A later ShowRing has replaced or cleared effectRing, so this stale
                        // result is dropped.
                        if (_loading != effectRing)
                        {
                            return;
                        }
                        ring = (GameObject) Instantiate(effectRing.Prefab);
                        ring.SetActive(true);
                        ring.transform.parent = m_labelName.transform;
                        ring.AddComponent<UISelfParticalEffectAutoSort>();
                        ring.transform.localScale = Vector3.one;
                        isRingLoading = true;
                        gameObject.SetActive(true);
                        // Puts the ring 20 units past the name label's width; for example, a
                        // 140-wide label puts it at x = 160.
                        ring.transform.localPosition = new Vector3(m_labelName.width + 20, 0, 0);
                    });
                }
                else if (ring != null)
                {
                    // ring is assigned only when the load callback runs, so it is moved only once
                    // the load has finished.
                    ring.transform.localPosition = new Vector3(m_labelName.width + 20, 0, 0);
                }
            }
        }

        public void ChagePos()
        {
            // With badges, the name group sits 35 units higher and the sex icon 34 units higher
            // than without badges.
            if (m_roleInfo.BadgeList.Count > 0)
            {
                m_labelName.cachedTransform.parent.localPosition = new Vector3(-330f, 105f, 0f);
                m_spriteSex.cachedTransform.localPosition = new Vector3(-318f, 139f, 0f);
            }
            else
            {
                m_labelName.cachedTransform.parent.localPosition = new Vector3(-330f, 70f, 0f);
                m_spriteSex.cachedTransform.localPosition = new Vector3(-318f, 105f, 0f);
            }
        }



        private void SetConstellation()
        {
            int _y, _m, _d;
            GameHelper.ParseBirthday(m_roleInfo.BirthDay, out _y, out _m, out _d);
            // The sprite name uses the enum's integer value, while the localization key uses its
            // name.
            GameHelper.Constellation con = GameHelper.GetConstellation(_m, _d);
            m_labelStar.text = Localization.Get("Constellation_" + con);
            m_spriteStar.spriteName = "constellation_" + (int) con;
        }

        /// <summary>
        /// 清空玩家头像
        /// </summary>
        private void ClearPlayerIcon()
        {
            if (m_playerIconAsset != null)
            {
                m_playerIconAsset.Destroy();
                m_playerIconAsset = null;
                m_playerHeadIconTex.mainTexture = null;
            }
            // Besides the head icon, this also releases the ring effect, hides the badge clones
            // and achievements, and clears the frame and mood textures.
            if (effectRing != null)
            {
                effectRing.Destroy();
                effectRing = null;
            }
            for (int i = 0, max = m_CurrBadgeList.Count; i < max; i++)
            {
                m_CurrBadgeList[i].Hide();
            }
            m_AchievementCtrl.HideUI();
            ClearHeadFrame();
            ClearMood();
        }

        void DownLoadPhoto(uint _serverid, uint _roleid)
        {
            // The two keys identify the player whose photo URLs are requested.
            Hashtable _has = new Hashtable();
            _has.Add("serverid", _serverid);
            _has.Add("playerid", _roleid);
            Debug.Log("DownLoadPhoto begin "+Time.time);
            ClientData.OtherPlayerInfo _info = m_roleInfo;
            WebServer.instance.Post("photo", "downloadjson", _has,
                (WWW result) =>
                {
                    // this == null catches a destroyed component through Unity's null comparison.
                    // _info != m_roleInfo drops a reply that arrives after Reset switched to
                    // another player.
                    if (this == null || _info != m_roleInfo)
                    {
                        return;
                    }
                    var _jsonArray = JSON.Parse(result.text)["data"];
                    List<string> _list = new List<string>();
                    for (int i = 0; i < _jsonArray.Count; i++)
                    {
                        // Keeps only the first PhotoItemCount URLs. For example, with 5 returned
                        // and a count of 3, entries 0 to 2 are kept.
                        if (i < m_roleInfo.PhotoItemCount)
                        {
                            string _url = _jsonArray[i].Value.ToString ();
                            _list.Add(_url);
                        }
                    }
                    m_roleInfo.photoData = _list;
                    SetHeadIcon();
                    ResetPhoto();
                }, false);
        }

        public void SetHeadIcon()
        {
            // The texture is applied only when the loader calls back with a non-null item.
            PhotoLoadHelp.instance.LoadPhotoHeadItem(m_roleInfo.SereverID, m_roleInfo.RoleID, m_roleInfo.RoleSex, (PhotoItem _data) =>
            {
                if (_data != null)
                {
                    m_playerHeadIconTex.mainTexture = _data.texture;
                }
            });
        }

        //------------------------ 以下为照片处理
        private void ResetPhoto()
        {
            //判断功能是否开启
            bool isOpen = CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSwitch_Photo);
            // With the photo function off, the photo panel is hidden and the tag grid is enabled
            // and repositioned.
            if (isOpen)
            {
                m_photo.ResetOtherPlayer(m_roleInfo);
            }
            else
            {
                m_photoPanel.SetActive(false);
                m_gridTag.enabled = true;
                m_gridTag.Reposition();
            }
        }

        private void SetMood(uint moodId)
        {
            // ClearMood runs first, so m_MoodElem is null and a new icon item is created for every
            // found config. With no config, only the icon is cleared and the label text stays.
            ClearMood();
            var config = Config_t_mood.Singleton.GetConfig(moodId);
            if (config != null)
            {
                // The mood's f_Moodcolor string is put directly in front of its name.
                m_labelMood.text = string.Format("{0}{1}", config.f_Moodcolor, config.f_Name);
                if (m_MoodElem == null)
                {
                    m_MoodElem = new ImageAssetItem("Personal/Mood", config.f_IconName, true);
                    m_MoodElem.Load(() => { m_TxMood.mainTexture = m_MoodElem.TexObject; });
                }
            }
        }

        public void ClearMood()
        {
            if (m_MoodElem != null)
            {
                m_MoodElem.Destroy();
                m_MoodElem = null;
                m_TxMood.mainTexture = null;
            }
        }

        private void SetHeadFrame(string name)
        {
            // Same pattern as SetMood: the old frame is released, so the frame named by the caller
            // is always loaded fresh.
            ClearHeadFrame();
            if (m_HeadFrame == null)
            {
                m_HeadFrame = new ImageAssetItem("ItemIcon/", name, true);
                m_HeadFrame.Load(() => { m_PlayerHeadFrame.mainTexture = m_HeadFrame.TexObject; });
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

        private void ClickMorePhoto(GameObject go)
        {
            UI_MorePhotoWnd.PhotoData data = new UI_MorePhotoWnd.PhotoData();
            // The photo count comes from the VIP config for the player's VIP level and is lowered
            // by one once it reaches ClientVIP.MaxPhotoCount. For example, if f_PhotoNum equals
            // MaxPhotoCount, one fewer is shown.
            int NUM = (int) Config_t_vip.Singleton.GetConfig(m_roleInfo.VipLevel).f_PhotoNum;
            if (NUM >= ClientVIP.MaxPhotoCount) //如果最大照片数量达到上限的话，就要-1
            {
                NUM = NUM - 1;
            }
            // Marks the window as showing another player's photos rather than the viewer's own.
            data.m_isSelf = false;
            data.m_ShowNum = NUM;
            UI_MorePhotoWnd.Create(data);
        }

        private void OnDestroy()
        {
            // Releases the assets this panel loaded when the component is destroyed.
            ClearPlayerIcon();
        }
    }
}
