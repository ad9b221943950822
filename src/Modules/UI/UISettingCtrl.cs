/*
 * Hosts the settings tabs. Awake subscribes OnTagChoose to the tag manager and hides the
 * dance-teaching tab while a room window is open. SetDefaultSelect picks a tab by TagType, and
 * choosing the adjust tab calls OnShow on the adjust panel.
 */
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;

namespace Modules.UI
{
    public class UISettingCtrl : MonoBehaviour
    {
        /// <summary>
        /// Each value's integer is used directly as a tab index: BaseSetting 0, AdjustSetting 1,
        /// DanceTeaching 2.
        /// </summary>
        public enum TagType
        {
            BaseSetting,
            AdjustSetting,
            DanceTeaching,

            NONE,
        }

        [SerializeField]
        private UI_TagManager m_SettingTag;
        [SerializeField]
        private UISettingCtrl_Base m_SettingBase;
        [SerializeField]
        private UISettingCtrl_Adjust m_SettingAdjust;

        [SerializeField]
        private UISettingCtrl_DanceTeaching m_SettingDanceTeach;

        public void Awake()
        {
            this.m_SettingTag.onChooseHandle += new UI_TagManager.OnChooseHandle(this.OnTagChoose);

            if(CommonFunJump.Singleton.GetCurrentRoomUIWnd() != null)
            {
                this.m_SettingTag.TagArray[(int)TagType.DanceTeaching].m_Cell.gameObject.SetActive(false);
            }
        }
        public void SetDefaultSelect(TagType selectedTag)
        {
            this.m_SettingTag.SetSelectedIndex((int)selectedTag);
        }

       

        private void OnTagChoose(int tagIndex)
        {
            // Only the adjust tab gets an explicit call; the other tabs are not notified here.
            if(tagIndex == (int)TagType.AdjustSetting)
            {
                this.m_SettingAdjust.OnShow();
            }
            
        }

        public void Reset(TagType tag)
        {
        }
    }
}
