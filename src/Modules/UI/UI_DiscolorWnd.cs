/*
 * A window that lets the player recolor the channels of one clothing item on a preview character,
 * then saves the result by spending a consumable item. OnShowWnd reads the item and a callback
 * from a Payload, builds one toggle button and one color cell per configured channel, shows the
 * consume count, and starts the background capture and model load coroutines. loadModel dresses
 * the preview with the item and, once its Discolor is ready, records each channel's starting color
 * in m_originalColor and hands it to the cells. A toggle choice selects the channel that color
 * changes are routed to through ChangleColor, and Save compares live colors with the recorded ones
 * before sending them to ClientDiscolor. OnHideWnd destroys the generated cells and the preview so
 * the next show rebuilds them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using ProtoCmd;
using UnityEngine;
using ClientData;
using NewPlayer;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_DiscolorWnd : UIWndBase
    {
        [SerializeField] private UISprite m_SpriteClose;
        [SerializeField] private UICharacterTextureCtrl m_CharacterCtrl;
        [SerializeField] private UISprite m_SpriteSave;
        
        [SerializeField] private GameObject m_CellAreaBtn;
        [SerializeField] private UIGrid m_AreaGrid;
        [SerializeField] private GameObject m_CellDisColorItem; //染色区域
        [SerializeField] private GameObject m_CellRoot;

        [SerializeField] private GameObject m_btnReset;
        
        [SerializeField] private UITexture m_TxBG;

        [SerializeField] private UITexture m_TxIcon;
        [SerializeField] private UILabel m_LabelCount;
        [SerializeField] private GameObject[] m_areaNotice;

        /// <summary>
        /// Preview character returned by ShowUIPlayer; null until the load callback in loadModel
        /// runs.
        /// </summary>
        private UIPlayer selfCharacter;
        private ClientItemData data;
        /// <summary>
        /// Assigned only after the costume's discolor callback finishes, so ChangleColor and Save
        /// do nothing while it is null.
        /// </summary>
        private Discolor discolor;
        
        /// <summary>
        /// Set by OnToggleChange; it names the material and channel that picker changes are written
        /// to.
        /// </summary>
        private CellDiscolorData selectCellDiscolorData;

        /// <summary>
        /// One entry per configured channel, in config order, so entry i has m_index i.
        /// </summary>
        private List<CellDiscolorData> m_CellDisColorItemList = new List<CellDiscolorData>();
        /// <summary>
        /// Starting color of each channel, filled in list order by loadModel; Reset and Save read
        /// it.
        /// </summary>
        private List<Color> m_originalColor = new List<Color>();
        /// <summary>
        /// Caller's callback from the Payload, invoked after a successful save.
        /// </summary>
        private Action synDiscolor;

        ImageAssetItem m_IconElem;
        Item_t_discolor configDiscolor;

        /// <summary>
        /// When a config has more channels than this, every object in m_areaNotice is shown.
        /// </summary>
        const int defualtAreaCount = 3; //默认染色区域
        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_discolor;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(m_SpriteClose.cachedGameObject).onClick = OnCloseClick;
            UIEventListener.Get(m_SpriteSave.cachedGameObject).onClick = OnSaveClick;

            UIEventListener.Get(m_btnReset).onClick =OnClickReset;
        }
        
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            // Without a Payload, data keeps the value from an earlier show, and the lines below
            // read data.ItemID.
            if (wndData != null && wndData.ExData != null)
            {
                Payload payload = wndData.ExData as Payload;
                data = payload.itemData;
                synDiscolor = payload.synDiscolor;
            }

            // Gives the consume item id and count used by the icon, the count label and the check
            // in OnSaveClick.
            configDiscolor = Config_t_discolor.Singleton.GetConfig(data.ItemID);

            var itemConfig = Config_t_item.Singleton.GetConfig(configDiscolor.consumeItemId);
            m_IconElem = new ImageAssetItem("ItemIcon/", itemConfig.f_IconName);
            m_IconElem.Load(()=>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });

            // Only the first bag entry with the consume item id is counted.
            var item = CSingleton<ClientItem>.Singleton.GetFilteredBagOfItem(ItemBagFilter_Props.All).Find(x => x.ItemID == configDiscolor.consumeItemId);
            var currentCount = item != null ? item.Count : 0;
            // Example: 1 owned and 3 needed gives the label "1/3" with the NGUI color tag that
            // turns it red.
            if (configDiscolor.consumeItemCount > currentCount)
            {
                m_LabelCount.text = $"[FF6A6A]{currentCount}/{configDiscolor.consumeItemCount}";
            }
            else
            {
                m_LabelCount.text = $"{currentCount}/{configDiscolor.consumeItemCount}";
            }

            UICoroutine.uiCoroutine.StartCoroutine(ShowBlurEffect());

            UnityGMClient.ItemDiscolor info = null;
            CSingleton<ClientDiscolor>.Singleton.myDiscolorInfo.TryGetValue(data.SingleID, out info);
            if (Config_t_discolor.Singleton.GetConfig(data.ItemID) != null)
            {
                Item_t_discolor discolorConfig = Config_t_discolor.Singleton.GetConfig(data.ItemID);
                int count = discolorConfig.ChannelData.Count;
                // Example with 4 channels: buttons and cells are named "1" to "4", list entries
                // get indices 0 to 3, and the notices are shown because 4 > 3.
                for (int i = 0; i < count; i++)
                {
                    GameObject areaItem =  GameObject.Instantiate(m_CellAreaBtn);
                    areaItem.transform.parent = m_AreaGrid.transform;
                    areaItem.transform.localScale = Vector3.one;
                    uint index = (uint)(i + 1);
                    areaItem.name = index.ToString();
                    UILabel label = areaItem.GetComponentInChildren<UILabel>();
                    if (label != null)
                    {
                        label.text = "区域" + index.ToString();
                    }
                    UIToggle toggle = areaItem.GetComponent<UIToggle>();

                    // The first channel starts selected; its onChange handler is added only after
                    // this value is set.
                    if (i == 0)
                    {
                        toggle.value = true;
                    }

                    areaItem.SetActive(true);
                    EventDelegate.Add(toggle.onChange, OnToggleChange);

                    GameObject discolorItem =  GameObject.Instantiate(m_CellDisColorItem);
                    discolorItem.transform.parent = m_CellRoot.transform;
                    discolorItem.transform.localScale = Vector3.one;
                    // Every cell sits at the same position; OnToggleChange keeps only the selected
                    // one visible.
                    discolorItem.transform.localPosition = new Vector3(-205f, 40f, 0f);
                    var key = i + 1;
                    discolorItem.name = key.ToString();
                    UI_Cell_DisColorItem disColorItem = discolorItem.GetComponent<UI_Cell_DisColorItem>();
                    // Changes from this cell go to ChangleColor, which writes to whichever channel
                    // is selected rather than to a fixed one.
                    disColorItem.changleColorBack = ChangleColor;
                    m_CellDisColorItemList.Add(new CellDiscolorData(i, discolorConfig.ChannelData[i], disColorItem, toggle));
                }

                foreach (var notice in m_areaNotice)
                {
                    notice.SetActive(count > defualtAreaCount);
                }
                m_AreaGrid.Reposition();
            }
            
            // Runs on the shared coroutine runner alongside the background capture.
            UICoroutine.uiCoroutine.StartCoroutine(loadModel());
        }

        /// <summary>
        /// Waits for the end of the frame so the screen capture contains a fully rendered frame;
        /// the captured texture becomes the background and is destroyed in OnHideWnd.
        /// </summary>
        IEnumerator ShowBlurEffect()
        {
            RapidBlurEffect.RenderStart();
            yield return new WaitForEndOfFrame();
            m_TxBG.mainTexture = CommonFunc.CaptureCamera(NGUITools.FindCameraForLayer((this.gameObject).layer),new Rect(0,0,Screen.width,Screen.height));

            RapidBlurEffect.RenderEnd();
        }

        /// <summary>
        /// Color changes made before the preview's Discolor exists are dropped.
        /// </summary>
        private void ChangleColor(Color color)
        {
            if (discolor != null)
            {
                discolor.SetDiscolor(selectCellDiscolorData.m_channelData.materialId,selectCellDiscolorData.m_channelData.channelId,color);
            }
        }

        /// <summary>
        /// Runs on every toggle change: it shows the cell whose toggle is on, hides the rest, and
        /// makes that entry the target of ChangleColor.
        /// </summary>
        private void OnToggleChange()
        {
            foreach (var item in m_CellDisColorItemList)
            {
                if (item.m_toggle.value)
                {
                    selectCellDiscolorData = item;
                    item.m_discolorItem.Show();
                }
                else
                {
                    item.m_discolorItem.Hide();
                }
            }
        }
        
        /// <summary>
        /// Releases the icon, the preview character and the captured background, then destroys the
        /// generated buttons and cells and clears both lists so OnShowWnd can rebuild them.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            
            
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
            
            if (selfCharacter != null)
            {
                Common.AppInterface.GUIModule.PlayerManager.DestroyUICharacter(selfCharacter.number);
                selfCharacter.DestroyRoleCamera();
                GameHelper.HideSelfCharacter(m_CharacterCtrl);
            }

            if (m_TxBG.mainTexture != null)
            {
                GameObject.Destroy(m_TxBG.mainTexture);
                m_TxBG.mainTexture = null;
            }
            m_CharacterCtrl.TargetPlayer = null;

            foreach (var cell in m_CellDisColorItemList)
            {
                NGUITools.Destroy(cell.m_toggle.gameObject);
                NGUITools.Destroy(cell.m_discolorItem.gameObject);
            }
            m_CellDisColorItemList.Clear();
            m_originalColor.Clear();
            discolor = null;
        }
        
        /// <summary>
        /// Dresses the preview in the equipped outfit, then swaps in the item being recolored; the
        /// coroutine only ends once the ShowUIPlayer callback has run.
        /// </summary>
        IEnumerator loadModel()
        {
            bool isLoad = false;
            List<ClientItemData> dataList = null;
            CSingleton<ClientItem>.Singleton.IdolCombinationSplitClothList(CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(), ref dataList);
            Common.AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID, dataList, p =>
            {
                isLoad = true;
                selfCharacter = p;
                if (data != null)
                {
                    // If this item is already worn, it is taken off first so the discolor version
                    // can replace it.
                    ClientItemData clothData = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth().Find(x => x.ItemID == data.ItemID);
                    if (clothData != null)
                    {
                        selfCharacter.PutOffOneCostumes(clothData);
                    }
                    
                    selfCharacter.PutOnOneCostumesWithDiscolor(data, (dc)=>
                    {
                        // Colors are read in list order, so m_originalColor[i] belongs to entry i.
                        for (int i = 0; i < m_CellDisColorItemList.Count; i++)
                        {
                            Color color = dc.GetColor(m_CellDisColorItemList[i].m_channelData.materialId,m_CellDisColorItemList[i].m_channelData.channelId);
                            m_originalColor.Add(color);
                            m_CellDisColorItemList[i].m_discolorItem.SetData(color);
                        }
                        // Set after the starting colors are recorded, so ChangleColor and Save
                        // never see a Discolor without them.
                        discolor = dc;
                    }, true);
                }
                
                selfCharacter.CreateRoleCamera();
                m_CharacterCtrl.TargetPlayer = selfCharacter;
            }, null, false, true, true);

            // Polls once per frame until the callback sets isLoad.
            while (!isLoad)
            {
                yield return null;
            }
        }

        private void OnCloseClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Needs a ready Discolor, a recorded color for every channel and enough consume items; it
        /// sends every channel's packed picker color keyed by channel index, but only when at least
        /// one live color differs from its start.
        /// </summary>
        private void OnSaveClick(GameObject go)
        {
            if (discolor == null || m_originalColor.Count < m_CellDisColorItemList.Count)
            {
                return;
            }

            ClientItemData item = CSingleton<ClientItem>.Singleton.GetFilteredBagOfItem(ItemBagFilter_Props.All).Find(x => x.ItemID == configDiscolor.consumeItemId);

            if (item == null || item.Count < configDiscolor.consumeItemCount)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("红曜石不足"));
                return;
            }
            
            Dictionary<byte,Color> dictionary = new Dictionary<byte,Color>();
            
            bool color_diff = false;
            for (int i = 0; i < m_CellDisColorItemList.Count; i++)
            {
                // The comparison uses live colors from the Discolor, while the values sent come
                // from each cell's PackColor.
                if (!ColorEqual(m_originalColor[m_CellDisColorItemList[i].m_index],discolor.GetColor(m_CellDisColorItemList[i].m_channelData.materialId,m_CellDisColorItemList[i].m_channelData.channelId)))
                {
                    color_diff = true;
                }
                dictionary.Add((byte)m_CellDisColorItemList[i].m_index, m_CellDisColorItemList[i].m_discolorItem.PackColor());
            }

            if (color_diff)
            {
                // When the update completes, a tip is shown, the caller's callback runs and the
                // window closes.
                CSingleton<ClientDiscolor>.Singleton.UpdateDiscolorData(data.SingleID, dictionary, () =>
                {
                    UIMessageMgr.ShowMessageTips(Localization.Get("染色成功"));
                    synDiscolor();
                    Close();
                });
            }
            else
            {
                // Nothing is sent and no item is spent when all channels are unchanged.
                UIMessageMgr.ShowMessageTips(Localization.Get("数据未变化，无需保存"));
            }
        }

        /// <summary>
        /// Exact component comparison with no tolerance: r 0.5 against 0.50001 counts as different.
        /// </summary>
        bool ColorEqual(Color a,Color b)
        {
            if (a.r != b.r)
            {
                return false;
            }

            if (a.g != b.g)
            {
                return false;
            }

            if (a.b != b.b)
            {
                return false;
            }

            if (a.a != b.a)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns every cell to the color recorded when the preview loaded; it runs before
        /// loadModel's callback, when the list is still empty.
        /// </summary>
        private void OnClickReset(GameObject go)
        {
            for (int i = 0; i < m_CellDisColorItemList.Count; i++)
            {
                m_CellDisColorItemList[i].m_discolorItem.SetData(m_originalColor[i]);
            }
        }

        /// <summary>
        /// Passed as UIWndData.ExData when the window is shown.
        /// </summary>
        public class Payload
        {
            public Action synDiscolor;
            public ClientItemData itemData;
        }

        /// <summary>
        /// Links one channel's config entry to its color cell and its area toggle.
        /// </summary>
        class CellDiscolorData
        {
            public int m_index;
            public DiscolorChannelData m_channelData;
            public UI_Cell_DisColorItem m_discolorItem;
            public UIToggle m_toggle;

            public CellDiscolorData(int index, DiscolorChannelData channelData, UI_Cell_DisColorItem discolorItem,UIToggle toggle)
            {
                m_index = index;
                m_channelData = channelData;
                m_discolorItem = discolorItem;
                m_toggle = toggle;
            }

            /// <summary>
            /// This overload assigns nothing, so every field keeps its default value.
            /// </summary>
            public CellDiscolorData(UIToggle toggle,UI_Cell_DisColorItem item)
            {
                
            }
        }
    }
}
