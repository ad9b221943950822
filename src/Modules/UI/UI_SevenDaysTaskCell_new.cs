/*
 * Displays one day's entry in the seven-day battle list. The owning window sets its config, its
 * open or grey state and its two flags. A background click sends a claim when isClickable and
 * opens a reward preview when isShowPerview, while a click on the grey cover always opens the
 * preview. The preview uses the quest's male or female reward list according to the player's sex.
 */
using System.Collections.Generic;
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 七天任务单个cell
    /// </summary>
    public class UI_SevenDaysTaskCell_new : MonoBehaviour
    {
        [SerializeField] UILabel m_LblDay;
        [SerializeField] UILabel task_Description;
        [SerializeField] GameObject task_RewardReceived;
        [SerializeField] GameObject task_RewardUnreceived;
        [SerializeField] GameObject sprite_grey;
        [SerializeField] GameObject redPoint;
        [SerializeField] GameObject bg;

        public bool isClickable { get; set; }
        public bool isShowPerview { get; set; }

        Item_t_activity_7day_fight m_Config;

        /// <summary>
        /// Both flags start false, so a background click does nothing until the owning window sets
        /// them.
        /// </summary>
        void Awake()
        {
            UIEventListener.Get(bg).onClick = OnClickTaskCell;
            UIEventListener.Get(sprite_grey).onClick = OnClickPreview;
            isClickable = false;
            isShowPerview = false;
        }

        public void SetInfo(Item_t_activity_7day_fight config)
        {
            m_Config = config;
            task_Description.text = Config_t_quest.Singleton.GetConfig(config.f_QuestID).f_Describe;
            
            // The day number is inserted into a localized format that makes it bold.
            m_LblDay.text = string.Format(Localization.Get("第 [b]{0}[/b] 天"), config.f_Days);
        }

        public void Show(bool show)
        {
            sprite_grey.SetActive(!show);
        }

        /// <summary>
        /// 显示领取完暗掉的背景
        /// </summary>
        /// <param name="show"></param>
        public void ShowReward(bool show)
        {
            task_RewardReceived.SetActive(show);
            task_RewardUnreceived.SetActive(!show);
        }

        public void ShowRedPoint(bool show)
        {
            redPoint.SetActive(show);
        }

        void OnClickTaskCell(GameObject go)
        {
            // The claim request identifies the task by its day number, cast to a byte.
            if (isClickable)
               CSingleton<ClientSevenDays>.Singleton.SendActivitySevenFightReward((byte)m_Config.f_Days);
            if (isShowPerview)
            {
                OnClickPreview(go);
            }
        }

        /// <summary>
        /// Builds preview items from the quest reward list matching the player's sex; for any other
        /// sex value the list stays empty and the preview opens with no items.
        /// </summary>
        void OnClickPreview(GameObject go)
        {
            List<UnityGMClient.RewardItemElem> reward = new List<UnityGMClient.RewardItemElem>();
            Sex_Type sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            switch (sex)
            {
                case Sex_Type.Boy:
                    reward = Config_t_quest.Singleton.GetConfig(m_Config.f_QuestID).MaleReward;
                    break;
                case Sex_Type.Girl:
                    reward = Config_t_quest.Singleton.GetConfig(m_Config.f_QuestID).FemaleReward;
                    break;
            }
            List<ClientData.ClientItemData> listItemPreview = new List <ClientData.ClientItemData>();
            for (int i = 0; i < reward.Count; i++)
            {
                listItemPreview.Add(ClientData.ClientItemData.CreateItem(reward[i].m_nItemID, reward[i].m_nCount, reward[i].m_nMatune));
            }
            UI_ItemRewardPreviewWnd.Create(listItemPreview.ToArray());
        }
    }
}
