/*
 * Row in the invite-friend list for one player. ShowUI fills in the text, sprites, VIP icon, frame
 * and head photo, then calls CheckColdDown to see whether the player is still inside an invite
 * cooldown. During the cooldown, Update counts a label down once per second and the checkboxes are
 * forced off. Once the window's recorded invite time plus totalTimeCount has passed, CheckColdDown
 * runs again. Checkbox changes must first pass a level check and are then reported through
 * RefereshHadInvitedPlayerList.
 */
using UnityEngine;
using Common;
using System.Text;
using ClientData;

namespace Modules.UI
{
    public class UI_Cell_InviteFriendItem : MonoBehaviour
    {
        [SerializeField]
        UITexture iconTex;
        [SerializeField]
        UITexture frameTex;
        [SerializeField]
        UILabel nameLbl;
        [SerializeField]
        UILabel nameLvLbl;
        [SerializeField]
        UILabel posNameLbl;
        [SerializeField]
        UISprite constellationSpi;
        [SerializeField]
        UICheckBox checkBox;
        /// <summary>
        /// Optional second checkbox; CheckBoxChange copies its value into checkBox.
        /// </summary>
        [SerializeField]
        UICheckBox m_CheckBox1;
        [SerializeField]
        UILabel timeCountDownLbl;

        ImageAssetItem frameAsset;

        UI_VIPIcon vipIcon;

        private Item_t_levellock levelConfig;
        public uint roleId;
        UI_InviteFriendWnd wnd;

        public UICheckBox CheckBox
        {
            get { return checkBox; }
        }
        

        /// <summary>
        /// Seconds since the countdown label was last rewritten. CheckColdDown sets it to 1, so the
        /// first Update refreshes the label at once.
        /// </summary>
        float timeInterval = -1;
        int totalTimeCount = 15;
        bool isShowTimeCountDown = false;
        bool isShowTips = false;
        float endColdDownTime;
        float beginColdDownTime;

        StringBuilder sb = new StringBuilder();

        void Start()
        {
            checkBox.onChange = CheckBoxChange;
            if (m_CheckBox1 != null)
            {
                m_CheckBox1.onChange = CheckBoxChange;
            }
        }

        public void HideUI()
        {
            this.gameObject.SetActive(false);
        }

        public void ShowUI(PlayerInviteEnterRoom data, UI_InviteFriendWnd inviteWnd)
        {
            wnd = inviteWnd;
            roleId = data.roleId;
            // Config entry 998 supplies f_UnlockLevel for the level gate in CheckBoxChange; the
            // gate is skipped if the entry is null.
            levelConfig = Config_t_levellock.Singleton.GetConfig(998);
            // The VIP icon appears only for a nonzero, non-hidden VIP level, and the name label
            // moves right to make room. A cell reused for a player without a visible VIP level
            // keeps its icon but sets it to level 0.
            if (data.vipLv != 0 && data.isHideVIP == false)
            {
                if (vipIcon == null)
                {
                    vipIcon = UI_VIPIcon.AddNewVipIcon(data.vipLv, nameLbl.cachedTransform, new Vector3(-30f, -4, 0), 0.7f);
                }
                else
                {
                    vipIcon.SetVipLevel(data.vipLv);
                }
                nameLbl.cachedTransform.localPosition = new Vector3(-74f, 15, 0);
            }
            else
            {
                if (vipIcon != null)
                {
                    this.vipIcon.SetVipLevel(0);
                }
                nameLbl.cachedTransform.localPosition = new Vector3(-124f, 15, 0);
            }
            nameLbl.text = data.name;
            nameLvLbl.text = "lv." + data.level.ToString();
            posNameLbl.text = data.posName;
            constellationSpi.spriteName = "constellation/" + data.constellation;
            checkBox.value = false;
            timeCountDownLbl.gameObject.SetActive(isShowTimeCountDown);

            // Releases the frame asset left from the previous player, because the row is reused.
            ClearTxIcon();
            string strFrame = ItemCommonDef.GetPlayerFrameName(data.frameID);
            frameAsset = new Common.ImageAssetItem("ItemIcon/", strFrame);
            frameAsset.Load(() =>
            {
                frameTex.mainTexture = frameAsset.TexObject;
            });

            Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(ClientData.ClientPlayer.Singleton.RoleInfo.SereverID, data.roleId, data.sexType,
                (Common.PhotoItem _data) =>
                {
                    iconTex.mainTexture = _data.texture;
                });
            this.gameObject.SetActive(true);
            CheckColdDown();
        }

        public void CheckColdDown()
        {
            if (wnd != null)
            {
                beginColdDownTime = wnd.GetPlayerInvitedTime(roleId);
                // Seconds left = invite time + 15 − now. For example, invited at 100 s with now at
                // 106 s leaves 9 s.
                endColdDownTime = beginColdDownTime + totalTimeCount - Time.time;
                if (endColdDownTime > 0)
                {
                    timeInterval = 1.0f;
                    isShowTimeCountDown = true;
                }
                else
                {
                    isShowTimeCountDown = false;
                }
            }
            timeCountDownLbl.gameObject.SetActive(isShowTimeCountDown);
            if (isShowTimeCountDown && checkBox.value == true)
            {
                checkBox.value = false;
            }
        }

        public void HideItem()
        {
            ClearTxIcon();
            this.wnd = null;
        }
        void OnDestroy()
        {
            ClearTxIcon();
        }

        void ClearTxIcon()
        {
            iconTex.mainTexture = null;
            frameTex.mainTexture = null;

            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
            }
        }

        private void CheckBoxChange(UICheckBox checkBox)
        {
            // If the window says the player is below f_UnlockLevel, the box is unchecked, a tip
            // showing the level appears, and nothing is reported.
            if (wnd != null && levelConfig != null 
                && !wnd.IsSatisfy(roleId, levelConfig.f_UnlockLevel))
            {
                checkBox.value = false;
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("只能邀请等级≥{0}级的玩家"),levelConfig.f_UnlockLevel));
                return;
            }

            // The parameter shadows the field, so after this copy the steps below act on whichever
            // checkbox raised the event.
            if (m_CheckBox1 != null && checkBox == m_CheckBox1)
            {
                this.checkBox.value = m_CheckBox1.value;
            }

            // During a cooldown the box is forced off before the window is told, so the window
            // records false.
            if (isShowTimeCountDown && checkBox.value == true)
            {
                checkBox.value = false;
            }

            if (wnd != null)
            {
                wnd.RefereshHadInvitedPlayerList(checkBox.value, roleId);
            }
            
        }

        void Update()
        {
            if (!isShowTimeCountDown)
            {
                return;
            }
            // endColdDownTime drops every frame, but the label is rewritten only when timeInterval
            // reaches one second.
            timeInterval += Time.deltaTime;
            endColdDownTime -= Time.deltaTime;
            if (timeInterval >= 1f)
            {
                timeInterval = 0f;
                sb.Remove(0, sb.Length);

                // Rounds up, so 8.2 s left shows 9.
                sb.AppendFormat("{0}", Mathf.CeilToInt(endColdDownTime));

                timeCountDownLbl.text = sb.ToString();

                // After the cooldown end, CheckColdDown re-reads the window's invite time. If that
                // time is unchanged, the countdown hides and Update returns early from then on.
                if ((beginColdDownTime + totalTimeCount ) <= Time.time)
                {
                    CheckColdDown();
                }
            }
        }
    }
}
