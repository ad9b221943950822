/*
 * Displays one handbook entry as a list row and lets the player claim its reward. Awake reads the
 * player's sex once, and that picks the male or female compose item, name and reward text.
 * ShowItem stores the config, loads the icon of the first compose item and calls UpdateUI, which
 * sets one of three states from the finished-handbook list and owned items. A click asks
 * ClientItem to claim. While enabled, the row listens for the reward message carrying a handbook
 * ID; on a match it refreshes and opens the reward window.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using ClientData;
using UnityGMClient;
using System;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public class UI_IllAccessory_Item : MonoBehaviour
    {
        [SerializeField] Transform UnGet;
        [SerializeField] UITexture Icon;
        [SerializeField] UILabel Name;
        [SerializeField] UILabel Price;
        [SerializeField] UISprite BG_Btn;
        [SerializeField] UILabel Get;
        [SerializeField] BoxCollider boxCollider;
        /// <summary>
        /// Defaults to Girl; Awake overwrites it from the role info, so every sex branch follows
        /// the player's role.
        /// </summary>
        Sex_Type sex = Sex_Type.Girl;
        [SerializeField] Transform HasGet;
        ImageAssetItem iconAsset;
        Item_t_Illustratedhandbook config;
        #region Unity

        void Awake()
        {
            UIEventListener.Get(BG_Btn.gameObject).onClick = OnGetClick;
            sex = CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.RoleSex;

        }

        #endregion
        /// <summary>
        /// Only element 0 of the chosen compose ID list is used, so that list must be non-empty. If
        /// the item table lacks the ID, no icon is loaded and Icon keeps its current texture.
        /// </summary>
        public void ShowItem(Item_t_Illustratedhandbook config)
        {
            this.config = config;
            gameObject.SetActive(true);
            uint itemID = 0;
            if (sex == Sex_Type.Boy)
            {
                itemID = config.MaleComposeIDList[0];
                Name.text = config.f_MaleName;
                Price.text = config.MaleReward;
            }
            else
            {
                itemID = config.FeMaleComposeIDList[0];
                Name.text = config.f_FemaleName;
                Price.text = config.FeMaleReward;
            }
            if (Config_t_item.Singleton.configDic.ContainsKey(itemID))
            {
                Item_t_item item_T_ITEM = Config_t_item.Singleton.configDic[itemID];
                // Each call stores a new ImageAssetItem in iconAsset, and HideItem destroys that
                // stored asset.
                iconAsset = new ImageAssetItem("ItemIcon/", item_T_ITEM.f_IconName, true, false);
                iconAsset.Load(delegate
                {
                    Icon.mainTexture = iconAsset.TexObject;
                });
            }
            UpdateUI();
        }
        public void HideItem()
        {
            this.gameObject.SetActive(false);
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                Icon.mainTexture = null;
            }
        }
        /// <summary>
        /// Three states. If the handbook ID is already finished, only the claimed marker shows.
        /// Otherwise, owning a copy with ExpiredTime 0 gives a clickable button with black text.
        /// Failing that, the button is greyed with UnGet shown, white text and the collider off.
        /// </summary>
        void UpdateUI()
        {
            List<uint> handBook = CSingleton<ClientItem>.Singleton.FinishHandBookList;
            uint handbookID = config.f_IllustratedHandbookID;
            uint itemID = sex == Sex_Type.Boy ? config.MaleComposeIDList[0] : config.FeMaleComposeIDList[0];
            //已领取
            if (handBook.Contains(handbookID))
            {
                UnGet.gameObject.SetActive(false);
                BG_Btn.gameObject.SetActive(false);
                HasGet.gameObject.SetActive(true);

            }
            else
            {
                bool isGeted = false;
                List<ClientItemData> itemList = CSingleton<ClientItem>.Singleton.GetItemInfoByItemID(itemID);
                // Example: two copies with ExpiredTime 5 and 0 — the first is skipped, and the
                // loop stops at the second with isGeted true. Timed copies alone leave the entry
                // unclaimable.
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].ExpiredTime == 0)
                    {
                        isGeted = true;
                        break;
                    }
                }
                if (isGeted)
                {
                    HasGet.gameObject.SetActive(false);
                    BG_Btn.gameObject.SetActive(true);
                    UnGet.gameObject.SetActive(false);
                    boxCollider.enabled = true;
                    Get.color = Color.black;
                    Price.color = Color.black;
                    BG_Btn.spriteName = "btn_1";
                }
                else
                {
                    HasGet.gameObject.SetActive(false);
                    BG_Btn.gameObject.SetActive(true);
                    UnGet.gameObject.SetActive(true);
                    Get.color = Color.white;
                    Price.color = Color.white;
                    boxCollider.enabled = false;
                    BG_Btn.spriteName = "btn_1_un";
                }

            }
        }
        void OnGetClick(GameObject go)
        {
            // The click only sends the claim request; the row changes only when
            // Str_OnGetFinishHandbookReward arrives.
            CSingleton<ClientItem>.Singleton.GetFinishHandbookReward(config.f_IllustratedHandbookID);
        }
        void GetFinishHandbookReward(uint handBookID)
        {
            // The message reaches every enabled row, so each row compares the ID with its own
            // config and only the matching row reacts.
            if (handBookID == config.f_IllustratedHandbookID)
            {
                UpdateUI();
                //跳转到奖励界面
                var reward = new RewardItemElem();
                reward.m_nItemID = 25;
                // The count is the same reward text shown in Price, parsed as an unsigned integer,
                // so that text must be a plain number.
                reward.m_nCount = uint.Parse(sex == Sex_Type.Boy ? config.MaleReward : config.FeMaleReward);
                reward.m_nMatune = -1;
                List<RewardItemElem> rewardItems = new List<RewardItemElem>();
                rewardItems.Add(reward);
                UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.ui_illaccessory, rewardItems, UIFlag.none);

            }
        }

        void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable means hidden rows ignore reward
            // messages.
            Messenger<uint>.AddListener("Str_OnGetFinishHandbookReward", GetFinishHandbookReward);
        }
        void OnDisable()
        {
            Messenger<uint>.RemoveListener("Str_OnGetFinishHandbookReward", GetFinishHandbookReward);
        }
    }
}
