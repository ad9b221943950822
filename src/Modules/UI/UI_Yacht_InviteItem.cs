/*
 * Fills one row of a party invite list with a player's name, level, location, sex icon, VIP icon,
 * head photo and frame. Check box changes are reported back to the owning invite window. After a
 * player is invited, the row runs a 15-second cooldown measured from the time the window returns
 * for that role ID; while it runs, a per-second countdown label is shown and the check box is held
 * unticked. ShowUI sets the row up and starts the cooldown check, Update ticks it down, and
 * HideItem releases the textures and detaches the window.
 */
using ClientData;
using Common;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Yacht_InviteItem : MonoBehaviour
    {
        [SerializeField] UICheckBox m_CheckBox;
        [SerializeField] UITexture m_PlayerHead;
        [SerializeField] UITexture m_TxFrame;
        [SerializeField] UISprite m_Sex;
        [SerializeField] UILabel m_PlayerName;
        [SerializeField] UILabel m_PlayerLevel;
        [SerializeField] UILabel m_PlayerLocal;
        [SerializeField] UILabel m_TimeCountDownLbl;


        private bool isChoose = false;

        private UI_Yacht_PartyInviteWnd wnd;
        private Common.ImageAssetItem frameAsset;
        private UI_VIPIcon vipIcon;

        public uint roleId = 0;

        private float timeInterval = -1.0f;
        private bool isShowTimeCountDown = false;
        /// <summary>
        /// Cooldown length in seconds; it is added to the invite time from the window to get the
        /// moment the cooldown ends.
        /// </summary>
        private int totalTimeCount = 15;

        private bool isShowTips = false;
        private StringBuilder sb = new StringBuilder();

        private float endColdDownTime = -1;
        private float beginColdDownTime = -1;

        private void Start()
        {
            m_CheckBox.onChange = CheckBoxChange;
        }

        public void ShowUI(ClientData.PlayerInviteEnterRoom data,UI_Yacht_PartyInviteWnd inviteWnd)
        {
            wnd = inviteWnd;

            roleId = data.roleId;

            //vip等级
            if (data.vipLv != 0 && !data.isHideVIP)
            {
                // The VIP icon is created once and reused; on a later show without VIP its level
                // is set to 0 and the name label moves left to take its place.
                if (vipIcon == null)
                    vipIcon = UI_VIPIcon.AddNewVipIcon(data.vipLv, this.m_PlayerName.cachedTransform, new Vector3(-24, -2, 0), 0.7f);
                else
                    vipIcon.SetVipLevel(data.vipLv);

                m_PlayerName.cachedTransform.localPosition = new Vector3(-20, 24, 0);
            }
            else
            {
                if (vipIcon != null)
                    vipIcon.SetVipLevel(0);

                m_PlayerName.cachedTransform.localPosition = new Vector3(-55, 24, 0);
            }

            m_PlayerName.text = data.name;
            m_PlayerLevel.text = "lv." + data.level.ToString();
            m_PlayerLocal.text = data.posName;
            m_Sex.spriteName = data.sexType == Sex_Type.Boy ? "Sex_0" : "Sex_1";
            m_CheckBox.value = false;

            m_TimeCountDownLbl.gameObject.SetActive(isShowTimeCountDown);

            // Clearing first keeps a reused row from showing the previous player's head or frame
            // until the new textures finish loading.
            ClearTxIcon();

            Common.PhotoLoadHelp.instance.LoadPhotoHeadItem(CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.SereverID, data.roleId, data.sexType, (_data) =>
            {
                this.m_PlayerHead.mainTexture = _data.texture;
            });

            string frameName = ClientData.ItemCommonDef.GetPlayerFrameName(data.frameID);
            frameAsset = new ImageAssetItem("ItemIcon/", frameName, true, false);
            frameAsset.Load(() =>
            {
                this.m_TxFrame.mainTexture = frameAsset.TexObject;
            });

            gameObject.SetActive(true);

            CheckColdDown();
        }

        public void CheckColdDown()
        {
            if (wnd != null)
            {
                beginColdDownTime = wnd.GetPlayerInvitedTime(roleId);
                // Remaining seconds: with an invite time of 100, a length of 15 and Time.time at
                // 108, this is 7, so the countdown starts.
                endColdDownTime = (beginColdDownTime + totalTimeCount) - Time.time;
                if (endColdDownTime > 0)
                {
                    // Starting the interval at 1 makes the first Update refresh the label at once
                    // instead of after a second.
                    timeInterval = 1.0f;
                    isShowTimeCountDown = true;
                }
                else
                {
                    isShowTimeCountDown = false;
                }
            }

            m_TimeCountDownLbl.gameObject.SetActive(isShowTimeCountDown);

            if (isShowTimeCountDown && m_CheckBox.value)
            {
                m_CheckBox.value = false;
            }
        }

        public void HideItem()
        {
            ClearTxIcon();
            // With the window gone, CheckColdDown leaves the cooldown state as it was and check
            // box changes are no longer reported.
            wnd = null;
        }

        private void ClearTxIcon()
        {
            this.m_PlayerHead.mainTexture = null;

            if (frameAsset != null)
            {
                frameAsset.Destroy();
                frameAsset = null;
                this.m_TxFrame.mainTexture = null;
            }
        }

        private void CheckBoxChange(UICheckBox checkBox)
        {
            // A box ticked during the cooldown is flipped back, so the window is told the role is
            // not chosen.
            if (isShowTimeCountDown && checkBox.value)
            {
                checkBox.value = false;
            }

            if(wnd != null)
            {
                wnd.RefereshHadInvitedPlayerList(checkBox.value, roleId);
            }
        }

        private void Update()
        {
            if (!isShowTimeCountDown)
                return;

            timeInterval += Time.deltaTime;
            endColdDownTime -= Time.deltaTime;
            if (timeInterval >= 1.0f)
            {
                timeInterval = 0.0f;

                sb.Remove(0, sb.Length);
                sb.AppendFormat("{0}", Mathf.CeilToInt(endColdDownTime));
                this.m_TimeCountDownLbl.text = sb.ToString();

                // Once Time.time reaches the end of the cooldown, the recheck finds no time left
                // and hides the label.
                if (beginColdDownTime + totalTimeCount <= Time.time)
                {
                    CheckColdDown();
                }
            }
        }
    }
}
