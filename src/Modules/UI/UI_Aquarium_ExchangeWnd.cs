/*
 * Window for exchanging aquarium materials for items, with a character preview for trying on
 * clothing rewards. On show it reads every exchange config and builds a cell for each reward that
 * is not equipment or that matches the player's sex. It also loads a background and starts a
 * coroutine that creates the preview character. Cells report clicks through the messenger, and
 * this window handles them: it moves the selection highlight, puts clothing on or takes it off the
 * preview, and opens item tips. When the server returns an exchange result, the window shows the
 * reward and refreshes every cell's button. OnHideWnd destroys the preview, the background and all
 * cells, so each show rebuilds the grid.
 */
using ClientData;
using Common;
using static Common.AppInterface;
using Common.HotUpdate;
using Common.Messenger;
using Common.Utility;
using NewPlayer;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Aquarium_ExchangeWnd : UIWndBase
    {
        #region Data
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField] private GameObject m_Btn_Close;
        [SerializeField] private UITexture m_Tex_BG;
        [SerializeField] private GameObject m_Obj_Grid;
        [SerializeField] private GameObject m_Pre_Item;
        #endregion

        /// <summary>
        /// Null until loadModel's callback runs and again after OnHideWnd. While it is null,
        /// OnClickItem skips the try-on step.
        /// </summary>
        private UIPlayer selfCharacter;
        /// <summary>
        /// Holds the try-on state of the preview. Both IsTryOnByItem and OnClickItem read it.
        /// </summary>
        public BagFittingClothesLogic m_FittingClothes;
        private ImageAssetItem bgAsset;
        private UI_Aquarium_ExchangeItem m_SelectedItem;
        /// <summary>
        /// Starts as an empty array rather than null until OnShowWnd assigns the config array.
        /// </summary>
        private Item_t_aquarium_exchange[] itemConfig =new Item_t_aquarium_exchange[0];
        private List<UI_Aquarium_ExchangeItem> itemList = new List<UI_Aquarium_ExchangeItem>();
        private List<ClientItemData> m_ListCurItem = new List<ClientItemData>();
        /// <summary>
        /// Static, so the selection outlives OnHideWnd and cells built on the next show compare
        /// against it in Init.
        /// </summary>
        public static long SelectSingleID = -1;
        private uint chooseID = 0;
        /// <summary>
        /// Stays Both until OnShowWnd reads the role's sex.
        /// </summary>
        private Sex_Type selfSex = Sex_Type.Both;
        private List<RewardItemElem> rewardList = new List<RewardItemElem>();

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_FittingClothes = new BagFittingClothesLogic();
            UIEventListener.Get(m_Btn_Close).onClick = OnClickClose;
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel/Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel/Anchor_TR"), ESafeArea.Right, new List<string>()
            {
                "CurrencyRoot/Sprite_TopCurrencyBG"
            });
            SafeArea.AddComponent(transform.Find("Panel/Anchor_CL"), ESafeArea.Left);
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // The config array and the player's sex are read before OnShowWndAsync, because
            // ShowItemDefInfo filters the cells by them.
            itemConfig = Config_t_aquarium_exchange.Singleton.Array;
            selfSex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
            OnShowWndAsync();
        }

        public override void RegisterMessage()
        {
            // Each listener added here is removed under the same message name in RemoveMessage.
            base.RegisterMessage();
            Messenger<ClientItemData>.AddListener("BagWndOnClickTip", OnClickItemBtnTip);
            Messenger<UI_Aquarium_ExchangeItem>.AddListener("str_OnExchangeClickItem", OnClickItem);
            Messenger<GameMsg_S2C_ExchangeRes>.AddListener("str_OnAquariumExchange", OnExchangeRes);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<ClientItemData>.RemoveListener("BagWndOnClickTip", OnClickItemBtnTip);
            Messenger<UI_Aquarium_ExchangeItem>.RemoveListener("str_OnExchangeClickItem", OnClickItem);
            Messenger<GameMsg_S2C_ExchangeRes>.RemoveListener("str_OnAquariumExchange", OnExchangeRes);
        }

        private void OnShowWndAsync()
        {
            // The try-on state is reset before the cells are built, because each cell's Init calls
            // IsTryOnByItem.
            m_FittingClothes.InitData();
            ShowItemDefInfo();
            if (bgAsset == null)
            {
                bgAsset = new ImageAssetItem("UI_BG/", "BG_Common");
                bgAsset.Load(() =>
                {
                    m_Tex_BG.mainTexture = bgAsset.TexObject;
                });
            }
           // The preview is created in a coroutine. The grid can be clicked before it finishes,
           // but try-on waits for selfCharacter.
           UICoroutine.uiCoroutine.StartCoroutine(loadModel());
        }

        private void ShowItemDefInfo()
        {
            for (int i=0;i<itemConfig.Length;i++)
            {
                ClientItemData itemData= ClientItemData.CreateItem(itemConfig[i].GetExchangeItem().m_nItemID);
                // A cell is built for every reward that is not equipment. Equipment gets a cell
                // only when the item's f_SexNeed equals the player's sex as a byte.
                if(!itemData.IsEquip() || Config_t_item.Singleton.GetConfig(itemData.ItemID).f_SexNeed == (byte)selfSex)
                {
                    m_ListCurItem.Add(itemData);
                    GameObject newObj = Instantiate(m_Pre_Item);
                    newObj.transform.SetParent(m_Obj_Grid.transform);
                    // The scale is reset after reparenting so the new cell keeps unit local scale
                    // under the grid.
                    newObj.transform.localScale = Vector3.one;
                    newObj.SetActive(true);
                    UI_Aquarium_ExchangeItem item = newObj.GetComponent<UI_Aquarium_ExchangeItem>();
                    itemList.Add(item);
                    item.Init(itemConfig[i], itemData, this);
                }
            }
           
            // The grid is repositioned once, after all cells have been added.
            m_Obj_Grid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// Without a fitting logic object, the answer falls back to whether the item is actually
        /// equipped.
        /// </summary>
        public bool IsTryOnByItem(ClientItemData item)
        {
            if (null != m_FittingClothes)
            {
                return m_FittingClothes.IsTryOn(item);
            }
            else
            {
                return item.IsEquiped;
            }
        }

        private void OnClickCoin(GameObject go)
        {
            // Looks up the item config with id 93 and then makes the same spirit-or-info choice as
            // OnClickItemBtnTip.
            ClientItemData item = ClientItemData.CreateItem(Config_t_item.Singleton.GetConfig(93).f_ItemID);
            GeneData gene = item.GetGeneData();
            if (null != gene)
            {
                if (ClientData.EGeneID.SpiritId == gene.geneId)
                {
                    UI_SpiritPreviewWnd.CreateSpiritPreviewWnd((UInt32)gene.gene2rdType, (UInt32)gene.perAddExp);
                }
                else
                {
                    UI_ItemInfoWnd.Create(item);
                }
            }
            else
            {
                UI_ItemInfoWnd.Create(item);
            }
        }
        private void OnClickItemBtnTip(ClientItemData item)
        {
            if (item != null)
            {
                GeneData gene = item.GetGeneData();
                if (null != gene)
                {
                    // A spirit gene opens the spirit preview with the gene's gene2rdType and
                    // perAddExp. Every other item opens the generic info window, including items
                    // with no gene data.
                    if (ClientData.EGeneID.SpiritId == gene.geneId)//精灵单独显示UI
                    {
                        UI_SpiritPreviewWnd.CreateSpiritPreviewWnd((UInt32)gene.gene2rdType, (UInt32)gene.perAddExp);
                    }
                    else
                    {
                        UI_ItemInfoWnd.Create(item);
                    }
                }
                else
                {
                    UI_ItemInfoWnd.Create(item);
                }
            }
        }

        private void OnClickItem(UI_Aquarium_ExchangeItem data)
        {
            ClientItemData _data = data.ItemData;
            // The highlight moves only when the clicked item's ItemID differs from the stored
            // selection. Clicking the selected cell again leaves the highlight as it is, but an
            // equipment click still runs the try-on step below.
            if (_data.ItemID != SelectSingleID)
            {
                if (m_SelectedItem != null)
                {
                    m_SelectedItem.RefreshCellItemStyle(false);
                }
                SelectSingleID = _data.ItemID;
                m_SelectedItem = data;
                m_SelectedItem.RefreshCellItemStyle(true);
            }
            // For equipment, TryOnCloth decides whether the item is put on or taken off the
            // preview. A result of None changes nothing and skips the refresh.
            if (_data.IsEquip() && selfCharacter != null)
            {
                TryClothType ret = m_FittingClothes.TryOnCloth(_data);
                if (TryClothType.TryOn == ret)
                {
                    selfCharacter.PutOnOneCostumes(_data);
                }
                else if (TryClothType.TryOff == ret)
                {
                    selfCharacter.PutOffOneCostumes(_data);
                }
                if (TryClothType.None != ret)
                {
                    // Every cell re-checks its equipped marker against the new try-on state.
                    for (int i=0;i< itemList.Count;i++)
                    {
                        itemList[i].CheckClothEquiped(this);
                    }
                }
            }
            
        }
        private void OnExchangeRes(GameMsg_S2C_ExchangeRes msg)
        {
            // The reward window receives a single-entry list built from the config of the returned
            // exchange id. After that, every cell re-checks the material count for its button.
            rewardList.Clear();
            rewardList.Add(Config_t_aquarium_exchange.Singleton.GetConfig(msg.m_nExchangeID).GetExchangeItem());
            UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, rewardList);
            for (int i=0; i < itemList.Count; i++)
            {
                itemList[i].OnRefreshCount();
            }
        }

        /// <summary>
        /// Waits until the preview character is created; selfCharacter stays null until then, so a
        /// try-on click that comes sooner is ignored.
        /// </summary>
        IEnumerator loadModel()
        {
            // Set only inside the ShowUIPlayer callback. Until then the loop yields once per
            // frame.
            bool isLoad = false;
            GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), (UIPlayer result) =>
            {
                isLoad = true;
                selfCharacter = result;
                selfCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = selfCharacter;
            }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit);
            while (!isLoad)
            {
                yield return null;
            }
        }
        private void OnClickClose(GameObject go)
        {
            // Opened from the business street, closing returns to that window and passes this
            // window's id. From anywhere else it just hides.
            if (PreUIID == UIFlag.ui_business_street)
            {
                UIManager.ShowUISync(UIFlag.ui_business_street, UIFlag.none, false, null, UIID);
            }
            else
            {
                UIManager.HideUIWnd(UIID);
            }
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_fishexchange;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The preview character, its camera and the character texture are torn down together,
            // and selfCharacter is set back to null.
            if (null != selfCharacter)
            {
                GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
                selfCharacter.DestroyRoleCamera();
                GameHelper.HideSelfCharacter(m_CharacterCtrl);
                selfCharacter = null;
            }
            if (bgAsset != null)
            {
                bgAsset.Destroy();
                bgAsset = null;
                m_Tex_BG.mainTexture = null;
            }
            m_ListCurItem.Clear();
            // Each cell frees its icons through OnHide before its GameObject is destroyed. The
            // lists are then cleared so the next show starts from an empty grid.
            for (int i=0;i< itemList.Count;i++)
            {
                itemList[i].OnHide();
                Destroy(itemList[i].gameObject);
            }
            itemList.Clear();
            rewardList.Clear();
        }
    }
}
