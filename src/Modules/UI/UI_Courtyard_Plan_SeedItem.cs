/*
 * Shows one seed or fertilizer item in the courtyard planting UI, with its name, icon, owned
 * count, lock state, buy button and selection highlight. The selection is shared through the
 * static UI_Plant_ShowSeed.ChooseingID. Clicking a cell toggles it and broadcasts "OnItemUpdate",
 * which every cell listens for and answers by refreshing its count, buy button and highlight.
 * Buying opens the buy window with the one-click state of the plant main window, and the tip
 * button opens the item info window.
 */
using UnityEngine;
using Common;
using Common.Messenger;
using UnityGMClient;
using ClientData;


namespace Modules.UI
{
	public class UI_Courtyard_Plan_SeedItem : MonoBehaviour
    {
        [SerializeField] private UISprite m_Obj_BG;
        [SerializeField] private UITexture m_TexIcon;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_LabelCount;

        [SerializeField] private GameObject m_BtnBuy;

        [SerializeField] private GameObject m_Btn_Tip;

        [SerializeField] private GameObject m_Obj_ChooseCell;


        private void Awake()
        {
            UIEventListener.Get(m_Obj_BG.gameObject).onClick = OnClickChoose;

            UIEventListener.Get(m_BtnBuy).onClick = OnClickBuy;

            UIEventListener.Get(m_Btn_Tip).onClick = OnClickTip;

            // The listener is added in Awake and removed in OnDestroy, so every live cell
            // refreshes on each broadcast.
            Messenger.AddListener("OnItemUpdate", OnItemUpdate);
        }

        private bool m_IsSeed = true;

        private bool isLock = true;

        private ImageAssetItem IconAsset;

        /// <summary>
        /// Stays 0 until Init gets a nonzero ID; Init with 0 returns early and leaves the earlier
        /// ID and display as they were.
        /// </summary>
        private uint m_CurID;




        public void Init(uint curID,bool isSeed)
        {
            if (curID == 0)
            {
                return;
            }

            m_CurID = curID;

            m_IsSeed = isSeed;

            var config = Config_t_item.Singleton.GetConfig(m_CurID);

            // The lock check category depends on isSeed: seed or fertilizer.
            this.isLock = ClientCourtyard.Singleton.CheckItemIsLock(isSeed?EHomeItemType.EHomeItemType_Seed: EHomeItemType.EHomeItemType_Feri, m_CurID);

            m_LabelName.text = config.f_Name;


            // The earlier loader is released first, because a cell can be set up again for another
            // item.
            if (IconAsset != null)
            {
                IconAsset.Destroy();
                IconAsset = null;
            }

            IconAsset = new ImageAssetItem("ItemIcon/", config.f_IconName);

            IconAsset.Load(() =>
            {
                m_TexIcon.mainTexture = IconAsset.TexObject;
            });

            // Locked items are tinted black on both the icon and the background.
            m_TexIcon.color = isLock?Color.black:Color.white;
            m_Obj_BG.color = isLock ? Color.black : Color.white;


            // Refreshes the count, buy button and highlight for the new ID straight away, without
            // waiting for a broadcast.
            OnItemUpdate();

        }


        private void OnClickChoose(GameObject go)
        {
            // Toggles the shared selection, e.g. ChooseingID 1001 with m_CurID 1001 becomes 0,
            // meaning none, and any other value becomes 1001.
            UI_Plant_ShowSeed.ChooseingID = UI_Plant_ShowSeed.ChooseingID== m_CurID? 0:m_CurID;


            // The broadcast makes every cell, this one included, redraw its highlight against the
            // new selection.
            Messenger.Broadcast("OnItemUpdate");

        }

        private void OnClickBuy(GameObject go)
        {

            if (m_IsSeed)
            {
                CourtyBuyHelp helperSeed = new CourtyBuyHelp()
                {
                    itemID = m_CurID,
                    itemType = EHomeItemType.EHomeItemType_Seed,
                };

                // Expects the plant main window to be open, since its IsOnClickState is read
                // directly into isOneClickBuy.
                var seedMain = (UIManager.GetUIWnd(UIFlag.ui_courtyard_plant_main) as UI_Courtyard_Plant_main);

                helperSeed.isOneClickBuy = seedMain.IsOnClickState;

                UI_Courtyard_BuyItemWnd.Create(helperSeed);
                return;
            }

            CourtyBuyHelp helperfat = new CourtyBuyHelp()
            {
                itemID = m_CurID,
                itemType = EHomeItemType.EHomeItemType_Feri,
            };

            var fertMain = (UIManager.GetUIWnd(UIFlag.ui_courtyard_plant_main) as UI_Courtyard_Plant_main);
            helperfat.isOneClickBuy = fertMain.IsOnClickState;

            UI_Courtyard_BuyItemWnd.Create(helperfat);
        }


        private void OnClickTip(GameObject go)
        {
            // When no item data can be made for the ID, nothing is shown.
            var itemData = ClientItemData.CreateItem(m_CurID);
            if (null == itemData)
            {
                return;
            }
            UI_ItemInfoWnd.Create(itemData);
        }


        private void OnItemUpdate()
        {
            // A destroyed Unity object compares equal to null, so a broadcast that reaches a
            // destroyed cell does nothing.
            if (this == null)
            {
                return;
            }

            var num=  ClientItem.Singleton.GetItemAllCount(m_CurID);

            // The count label is hidden at zero and otherwise reads e.g. "X3" for 3.
            m_LabelCount.gameObject.SetActive(num != 0);

            m_LabelCount.text = string.Format("X{0}", num);


            // The buy button appears only when none are owned and the item is not locked.
            m_BtnBuy.SetActive(num <= 0&&!isLock);


            // The highlight is on only for the cell whose ID matches the shared selection.
            m_Obj_ChooseCell.SetActive(UI_Plant_ShowSeed.ChooseingID== m_CurID);

        }

        private void OnDestroy()
        {
            if (IconAsset != null)
            {
                IconAsset.Destroy();
                IconAsset = null;
            }

            Messenger.RemoveListener("OnItemUpdate", OnItemUpdate);
        }

    }
}
