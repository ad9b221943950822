/*
 * Lets the player choose how many aquarium capacity steps to buy with a stone item, then sends the
 * target capacity to the server. On show it builds a price table from the capacity config, reads
 * the stone stock and preselects one step. The plus and minus buttons walk the selection up and
 * down that table, keeping a running stone total and the labels in step. When the capacity change
 * message arrives, the view is rebuilt from the new live capacity, preselecting as many steps as
 * the stock covers. The window closes once capacity reaches its maximum.
 */
using Common;
using System.Collections.Generic;
using Common.Messenger;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Aquarium_Extend : UIWndBase
    {
        [SerializeField] GameObject m_Btn_Return;
        [SerializeField] UITexture    m_MainBG;
        [SerializeField] UILabel m_MaterialNum_1; //鱼合成石
        [SerializeField] UILabel m_MaterialOldNum_2; //旧容量
        [SerializeField] UILabel m_materialAddNum_2; 
        [SerializeField] UITexture m_TextureStone;
        [SerializeField] GameObject m_Btn_Tip;
        [SerializeField] GameObject m_Btn_Reduce;
        [SerializeField] GameObject m_Btn_Add;
        [SerializeField] UILabel m_AddNum;      //扩充房间数
        [SerializeField] GameObject m_Btn_Sure;
        [SerializeField] GameObject m_Btn_Chancel;

        private ImageAssetItem stoneAsset;
        private ImageAssetItem commonBGAsset;
        private uint stoneAllCount;//拥有石头数
        /// <summary>
        /// Despite its name, this holds the total stones for every step currently selected, not the
        /// price of one step. The add and reduce handlers keep it equal to the sum of stoneDir over
        /// the selected keys.
        /// </summary>
        private int    stonePerNeedCount;//每次扩容所需石头数
        private uint stoneID;
        /// <summary>
        /// Number of steps picked on top of the current capacity. The selected keys in stoneDir run
        /// from CurRoomCount to CurRoomCount + selectAddRoom - 1.
        /// </summary>
        private int selectAddRoom;
        private uint maxRoomCount;
        private uint defCapCount;
        /// <summary>
        /// Read live from ClientFish on every use. After capacity rises, the same selectAddRoom
        /// points at different table keys, which is why UpdateData rebuilds the selection.
        /// </summary>
        private uint CurRoomCount
        {
            get
            {
                return UnityGMClient.Network.Utility.CSingleton<ClientFish>.Singleton.AquariumCapCount;
            }
        }
        
        /// <summary>
        /// Key is a capacity the tank can have before a step, and value is the stones needed to go
        /// from it to the next capacity. Keys run from defCapCount to maxRoomCount - 1.
        /// </summary>
        private Dictionary<uint, int> stoneDir = new Dictionary<uint, int>();//房间顺序对应石头数
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Return).onClick = OnReturnClick;
            UIEventListener.Get(m_Btn_Reduce).onClick = OnReduceClick;
            UIEventListener.Get(m_Btn_Add).onClick = OnAddClick;
            UIEventListener.Get(m_Btn_Sure).onClick = OnSureClick;
            UIEventListener.Get(m_Btn_Chancel).onClick = OnChancelClick;
            UIEventListener.Get(m_Btn_Tip).onClick = OnChancelTip;
        }


        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // Both textures load asynchronously and are assigned only when their load completes.
            // InitData below does not wait for them.
            commonBGAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd");
            commonBGAsset.Load(delegate
            {
                m_MainBG.mainTexture = commonBGAsset.TexObject;
            });

            stoneAsset = new ImageAssetItem("ItemIcon/", "item_aquarium_fivecolorstone");
            stoneAsset.Load(delegate
            {
                m_TextureStone.mainTexture = stoneAsset.TexObject;
            });

            InitData();
        }

        private void InitData()
        {
            maxRoomCount = UnityGMClient.Network.Utility.CSingleton<ClientFish>.Singleton.AquariumMaxCapCount;
            defCapCount = UnityGMClient.Network.Utility.CSingleton<ClientFish>.Singleton.AquariumDefCapCount;
            //读取合成表数量
            stoneDir.Clear();
            selectAddRoom = 0;
            stonePerNeedCount = 0;
            // Worked example: with defCapCount 5 and maxRoomCount 8, the loop adds keys 5, 6 and
            // 7, priced from the config rows for capacities 6, 7 and 8.
            for (uint i = 0; i < maxRoomCount - defCapCount; i++)
            {
                stoneDir.Add(defCapCount+i, Config_t_aquarium_capacity.Singleton.GetConfig(defCapCount+ i + 1).GetExtendMess().ItemCount);
            }
            // The stone item is taken from the first extension row only, and its inventory total
            // is read once here. Every step's price is counted against this one item.
            stoneID = Config_t_aquarium_capacity.Singleton.GetConfig(defCapCount+1).GetExtendMess().ItemID;
            stoneAllCount = UnityGMClient.Network.Utility.CSingleton<ClientItem>.Singleton.GetItemAllCount(stoneID);
            //显示
            int ret = 0;
            // If the live capacity is not a key, nothing is preselected and the cost stays 0.
            if (stoneDir.TryGetValue(CurRoomCount, out ret))
            {
                selectAddRoom = 1;
                // Both counters were set to 0 above, so this selects the first room at its price.
                stonePerNeedCount += ret;
            }  
            // NGUI colour tags make the whole text black when the stock covers the cost; otherwise
            // the cost part is shown in red. The add and reduce handlers repeat this pattern.
            if (stonePerNeedCount <= stoneAllCount)
            {
                m_MaterialNum_1.text = string.Format("[000000FF]{0}/{1}[-]", stoneAllCount, stonePerNeedCount);
            }
            else
            {
                m_MaterialNum_1.text = string.Format("[000000FF]{0}/[-][FF0000FF]{1}[-]", stoneAllCount, stonePerNeedCount);
            }
            m_MaterialOldNum_2.text = CurRoomCount.ToString();
            m_materialAddNum_2.text = string.Format("(+{0})",selectAddRoom);
            // The right-hand figure is how many steps remain before the maximum, for example 1/2
            // with capacity 6 of 8.
            m_AddNum.text = string.Format("{0}/{1}", selectAddRoom, maxRoomCount - CurRoomCount);          
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();

            // The capacity change message drives UpdateData. It is paired with the removal in
            // RemoveMessage.
            Messenger.AddListener("str_OnAquariumCapChange", UpdateData);
        }
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("str_OnAquariumCapChange", UpdateData);
        }

        private void OnReturnClick(GameObject go)
        {
            Close();
        }
        private void OnChancelTip(GameObject go)
        {
            // Opens info for a fixed item id. A spirit preview opens when the item's gene data
            // marks it as a spirit; otherwise, or when there is no gene data, the ordinary item
            // info window opens.
            ClientItemData item = ClientItemData.CreateItem(92);
            if (item != null) 
            {
                GeneData gene = item.GetGeneData();
                if (gene != null)
                {
                    if (gene.geneId == EGeneID.SpiritId)
                    {
                        UI_SpiritPreviewWnd.CreateSpiritPreviewWnd((uint)gene.gene2rdType, (uint)gene.perAddExp);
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
        private void OnReduceClick(GameObject go)
        {
            // With nothing selected there is nothing to remove, and the clamp keeps the counter at
            // 0.
            if (selectAddRoom <= 0)
            {
                selectAddRoom = 0;
                return;
            }
            int ret = 0;
            // Removes the most recently added step, which has the last selected key. With capacity
            // 6 and keys 6 and 7 selected, key 7's price is subtracted and the selection drops to
            // 1.
            if (stoneDir.TryGetValue(CurRoomCount + (uint)selectAddRoom - 1, out ret))
            {
                stonePerNeedCount -= ret;
                selectAddRoom -= 1;
            }
            m_AddNum.text = string.Format("{0}/{1}", selectAddRoom, maxRoomCount - CurRoomCount);
            m_materialAddNum_2.text = string.Format("(+{0})", selectAddRoom);     
            if (stonePerNeedCount <= stoneAllCount)
            {
                m_MaterialNum_1.text = string.Format("[000000FF]{0}/{1}[-]", stoneAllCount, stonePerNeedCount);
            }
            else
            {
                m_MaterialNum_1.text = string.Format("[000000FF]{0}/[-][FF0000FF]{1}[-]", stoneAllCount, stonePerNeedCount);
            }
        }
        private void OnAddClick(GameObject go)
        {
            // Stops at the maximum. With capacity 6, max 8 and one step selected, 7 < 8, so key 7
            // is added; at two steps, 8 is not below 8 and the tip is shown instead.
            if (CurRoomCount + selectAddRoom < maxRoomCount)
            {
                int ret = 0;
                // The stock is not compared here; an unaffordable total only changes the label
                // colour.
                if (stoneDir.TryGetValue(CurRoomCount + (uint)selectAddRoom, out ret))
                {
                    selectAddRoom += 1;
                    stonePerNeedCount += ret;
                    m_AddNum.text = string.Format("{0}/{1}", selectAddRoom, maxRoomCount - CurRoomCount);
                    m_materialAddNum_2.text = string.Format("(+{0})", selectAddRoom);
                    if (stonePerNeedCount <= stoneAllCount)
                    {
                        m_MaterialNum_1.text = string.Format("[000000FF]{0}/{1}[-]", stoneAllCount, stonePerNeedCount);
                    }
                    else
                    {
                        m_MaterialNum_1.text = string.Format("[000000FF]{0}/[-][FF0000FF]{1}[-]", stoneAllCount, stonePerNeedCount);
                    }

                }
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("超出最大容量!"));
            }
        }
        private void OnSureClick(GameObject go)
        {
            if (selectAddRoom < 1) 
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("扩容数量不能为0"));
                return;
            }
            // Sends the absolute target capacity as a byte, not the number of steps. For example,
            // capacity 6 with two steps sends 8. UpdateData runs when the capacity change message
            // is broadcast.
            GameMsg_C2S_ExtendAquarium s = new GameMsg_C2S_ExtendAquarium();
            s.m_nCapacity =(byte)( CurRoomCount + selectAddRoom);
            UnityGMClient.Network.Utility.CSingleton<ClientFish>.Singleton.SendExtendAquariumCup(s);

        }
        private void OnChancelClick(GameObject go)
        {
            Close();
        }

        private void UpdateData ()
        {
            // selectAddRoom still holds the amount just requested, so the tip reports it before
            // the selection is reset below.
            if (selectAddRoom > 0)
            {
                UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("容量+{0}"), selectAddRoom));
            }
            
            // Once the live capacity reaches the maximum, there is nothing left to buy, so the
            // window closes.
            if (UnityGMClient.Network.Utility.CSingleton<ClientFish>.Singleton.AquariumCapCount >= UnityGMClient.Network.Utility.CSingleton<ClientFish>.Singleton.AquariumMaxCapCount)
            {
                Close();
                return;
            }
            // Only the stock is re-read; maxRoomCount and stoneDir keep the values InitData built.
            stoneAllCount = UnityGMClient.Network.Utility.CSingleton<ClientItem>.Singleton.GetItemAllCount(stoneID);
            selectAddRoom = 0;
            stonePerNeedCount = 0;
            // Preselects as many consecutive steps as the stock covers, starting at the new
            // capacity. Example: capacity 6 of 8, step prices 10 and 20, 25 stones. The first step
            // is taken (10), then 10 + 20 > 25 stops the loop with one step selected.
            for (uint i = 0; i < maxRoomCount - CurRoomCount; i++)
            {
                //已达最大容量
                if (CurRoomCount >= maxRoomCount || (CurRoomCount + selectAddRoom) >= maxRoomCount)
                {
                    break;
                }
                int ret = 0;
                if (stoneDir.TryGetValue(CurRoomCount+i, out ret))
                {
                    //材料不够
                    if (stonePerNeedCount + ret > stoneAllCount)
                    {
                        break;
                    }
                    selectAddRoom += 1;
                    stonePerNeedCount += ret;
                }
            }
            // No red variant is needed here, because the loop never selects more than the stock
            // covers.
            m_MaterialNum_1.text = string.Format("[000000FF]{0}/{1}[-]", stoneAllCount, stonePerNeedCount);
            m_MaterialOldNum_2.text = CurRoomCount.ToString();
            m_materialAddNum_2.text = string.Format("(+{0})", selectAddRoom);
            m_AddNum.text = string.Format("{0}/{1}", selectAddRoom, maxRoomCount - CurRoomCount);
        }


        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_extend;
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // The stone texture is cleared unconditionally. The background texture is cleared only
            // when its asset still exists.
            m_TextureStone.mainTexture = null;
            if (stoneAsset != null)
            {
                stoneAsset.Destroy();
                stoneAsset = null;
            }
            if (commonBGAsset != null)
            {
                commonBGAsset.Destroy();
                commonBGAsset = null;
                m_MainBG.mainTexture = null;
            }
        }
    }
}
