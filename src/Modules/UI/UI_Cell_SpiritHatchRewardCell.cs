/*
 * Shows one milestone in a hatch-count reward track. It draws the progress bar segment around the
 * milestone, shows the reward icon and count for the player's sex, and marks the milestone as
 * reached, claimable or claimed. Clicking a claimable cell sends a claim request; clicking an
 * unclaimed one opens reward info. A "Str_ReceiveReward" message whose index matches marks the
 * cell claimed.
 */
using Common;
using ClientData;
using System;
using System.Linq;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SpiritHatchRewardCell : MonoBehaviour
    {
        [SerializeField]
        GameObject m_Finish;
        [SerializeField]
        UILabel m_RewardLevel;
        [SerializeField]
        GameObject m_PointYellow;
        [SerializeField]
        UITextureEx m_ItemIcon;
        [SerializeField]
        UILabel m_Count;
        [SerializeField]
        UISprite progressBar_Yellow;

        Item_t_activity_welfare_spirithatch m_item;
        RewardItemElem reward;
        /// <summary>
        /// Set by the caller; when true, clicks claim the reward and the claim effect is shown.
        /// </summary>
        bool m_isPending = false;

        /// <summary>
        /// Keeps the claim effect asset alongside the instance spawned from it so both can be
        /// released.
        /// </summary>
        EffectAssetItem m_EffectCanReceive;
        GameObject m_uifx_fhlq_001;

        void Awake()
        {
            Common.Messenger.Messenger<byte>.AddListener("Str_ReceiveReward", CheckItemState);
            UIEventListener.Get(gameObject).onClick = OnClickItem;
        }

        void OnDestroy()
        {
            Common.Messenger.Messenger<byte>.RemoveListener("Str_ReceiveReward", CheckItemState);
            if (m_EffectCanReceive != null)
            {
                m_EffectCanReceive.Destroy();
                m_EffectCanReceive = null;
            }
        }

        /// <summary>
        /// Claimed cells ignore clicks; otherwise a pending cell claims its reward and any other
        /// cell shows reward info.
        /// </summary>
        void OnClickItem(GameObject go)
        {
            if (m_Finish.activeSelf)
            {
                return;
            }

            if (m_isPending)
            {
                ReceiveReward();
            }
            else
            {
                ShowInfoDesc();
            }
        }

        void Start()
        {

        }

        public void LoadReward(Item_t_activity_welfare_spirithatch item, uint currentTimes, bool isPending)
        {
            gameObject.SetActive(true);
            m_item = item;
            m_isPending = isPending;

            ShowProgressBar(item, currentTimes);
            Debug.Log(item.f_Index);
            // Only Boy and Girl select a reward; any other sex value keeps the reward from the
            // previous load.
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy)
            {
                reward = item.RewardMale;
            }
            if (CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Girl)
            {
                reward = item.RewardFemale;
            }

            string icon_Item;
            // Reward type 0 takes its icon from the item config and type 1 from the spirit config;
            // other values leave the icon unchanged.
            switch (item.f_RewardType)
            {
                case 0:
                    icon_Item = Config_t_item.Singleton.GetConfig(reward.m_nItemID).f_IconName;
                    m_ItemIcon.SetMainTexture("ItemIcon", icon_Item, true, false, false);
                    break;
                case 1:
                    icon_Item = Config_t_spirit.Singleton.GetConfigById(reward.m_nItemID).f_SpiritResources;
                    m_ItemIcon.SetMainTexture("ItemIcon", icon_Item, true, false, false);
                    break;
                default:
                    Debug.Log("Settings Error");
                    break;
            }
            m_Count.text = "X" + reward.m_nCount.ToString();
            m_RewardLevel.text = Localization.Get(string.Format("{0}次", item.f_HatchNum.ToString()));

            m_PointYellow.SetActive(item.f_HatchNum <= currentTimes);

            if (item == Config_t_activity_welfare_spirithatch.Singleton.Array[8])
            {
                Debug.Log("aasa");
            }

            // Claimed means the count is reached and the reward is not pending.
            m_Finish.SetActive(item.f_HatchNum <= currentTimes && !isPending);

            // The old effect instance and asset are released before a new load so that repeated
            // loads do not stack effects.
            if (isPending)
            {
                if (m_uifx_fhlq_001 != null)
                {
                    UnityEngine.GameObject.Destroy(m_uifx_fhlq_001);
                    m_uifx_fhlq_001 = null;
                }
                if (m_EffectCanReceive != null)
                {
                    m_EffectCanReceive.Destroy();
                    m_EffectCanReceive = null;
                }
                m_EffectCanReceive = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "uifx_fhlq_001");
                m_EffectCanReceive.Load(() =>
                {
                    m_uifx_fhlq_001 = NGUITools.AddChild(gameObject, m_EffectCanReceive.Prefab as GameObject);
                    m_uifx_fhlq_001.AddComponent<UIParticlesEffectAutoSort>();
                    m_uifx_fhlq_001.AddComponent<EffectClip>();
                    m_uifx_fhlq_001.transform.localPosition = new Vector3(5.5f, -116.0f, 0.0f);
                });
            }
            else
            {
                if (m_uifx_fhlq_001 != null)
                {
                    UnityEngine.GameObject.Destroy(m_uifx_fhlq_001);
                }
            }
        }

        void ReceiveReward()
        {
            GameMsg_C2S_GetActivitySpriteHatchPoolReward msg = new GameMsg_C2S_GetActivitySpriteHatchPoolReward();

            // The milestone index is sent as a byte, and CheckItemState compares against the same
            // byte.
            msg.m_nID = (byte)m_item.f_Index;
            CSingleton<ClientActivity>.Singleton.GetActivitySpriteHatchPoolReward(msg);
        }

        void ShowInfoDesc()
        {

            switch (m_item.f_RewardType)
            {
                case 0:
                    ClientItemData data = ClientItemData.CreateItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune);
                    UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.none, data);
                    break;
                case 1:
                    uint spriteGroupID = Config_t_spirit.Singleton.GetConfigById(reward.m_nItemID).f_Group;
                    // A spirit reward opens the spirit windows with the spirit's group ID rather
                    // than an item info window.
                    UIManager.ShowUISync(UIFlag.ui_spirit, UIFlag.ui_spirit_evolve_chain, UIFlag.ui_spirit_cultivate, false, spriteGroupID);
                    break;
                default:
                    Debug.Log("Settings Error");
                    break;
            }

        }

        void LoadEffect()
        {
          

        }


        /// <summary>
        /// The bar covers the midpoint with the previous milestone to the midpoint with the next
        /// one: 0 to 63 pixels up to this milestone and 63 to 127 after it. With previous 10, this
        /// 20 and next 40, the range is 15 to 30. A count of 18 gives 3/5 of 63, which is 37, and
        /// 25 gives 63 plus half of 64, which is 95.
        /// </summary>
        void ShowProgressBar(Item_t_activity_welfare_spirithatch item, uint currentTimes)
        {
            float preTimes;
            float nextTimes;
            Item_t_activity_welfare_spirithatch preReward = Config_t_activity_welfare_spirithatch.Singleton.Array.FirstOrDefault(x => x.f_Index == item.f_Index - 1);
            Item_t_activity_welfare_spirithatch nextReward = Config_t_activity_welfare_spirithatch.Singleton.Array.FirstOrDefault(x => x.f_Index == item.f_Index + 1);
            if (nextReward != null)
            {
                nextTimes = (nextReward.f_HatchNum + item.f_HatchNum) * 0.5f;
            }
            else
            {
                // The last milestone has no next entry, so its segment ends 20 hatches past it.
                nextTimes = item.f_HatchNum + 20;
            }

            if (preReward != null)
            {
                preTimes = (preReward.f_HatchNum + item.f_HatchNum) * 0.5f;
            }
            else
            {
                preTimes = 0;
            }

            // Past the segment end the bar is full; at or before the segment start it is hidden.
            if (currentTimes > nextTimes)
            {
                progressBar_Yellow.gameObject.SetActive(true);
                progressBar_Yellow.width = 127;
                return;
            }
            if (currentTimes <= preTimes)
            {
                progressBar_Yellow.gameObject.SetActive(false);
                return;
            }
            progressBar_Yellow.gameObject.SetActive(true);

            if (currentTimes < item.f_HatchNum)
            {
                float a = (currentTimes - preTimes) / (item.f_HatchNum - preTimes);
                progressBar_Yellow.width = (int)((63) * a);
                return;
            }
            else {
                float b = ((float)currentTimes - item.f_HatchNum) / (nextTimes - item.f_HatchNum);
                progressBar_Yellow.width = (int)((63) + ((64) * b));
                return;
            }
        
        }

        void CheckItemState(byte index)
        {
            if (index == m_item.f_Index)
            {
                m_Finish.SetActive(true);
            }
        }
    }
}
