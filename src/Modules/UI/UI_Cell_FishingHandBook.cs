/*
 * Shows one fish in a handbook grid, with a name, an icon and a red point. Init stores the
 * handbook entry and fish ID, then checks ClientFish's handbook dictionary. A missing ID tints
 * icon and background black and hides the red point; a present ID tints them white, copies the
 * stored bool into IsLightUp and shows the red point while that bool is false. Clicks go to the
 * IHandler passed in, and the owner can later change the red point with UpdateInfo; setting
 * IsLightUp does not touch it.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FishingHandBook : UI_BaseWidget
    {
        public interface IHandler
        {
            void OnClickCell(UI_Cell_FishingHandBook w);
        }

        #region SerializeField
        [SerializeField]
        private UILabel m_LabName;
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private GameObject m_RedPoint;
        #endregion

        private IHandler m_handler;

        private ImageAssetItem m_imageAsset;

        private Item_t_fishing_handbook m_HandBook;

        /// <summary>
        /// Written by Init from the handbook dictionary; keeps its earlier value when the fish ID
        /// is not in it.
        /// </summary>
        private bool isLightUp;

        private uint fishID;

        private GameObject m_Obj;
        public Item_t_fishing_handbook HandBook
        {
            get { return m_HandBook; }
        }

        public bool IsLightUp
        {
            get { return isLightUp; }
            set { this.isLightUp = value; }
        }

        public uint FishID
        {
            get { return fishID; }
            set { this.fishID = value; }
        }

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                    m_Obj = gameObject;
                return m_Obj;
            }
        }

        void Awake()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnSelfClick;
        }

        void OnSelfClick(GameObject go)
        {
            if (m_handler != null)
                m_handler.OnClickCell(this);
        }

        public UI_Cell_FishingHandBook Instantiate(Transform parent)
        {
            return base.Instantiate<UI_Cell_FishingHandBook>(parent);
        }

        public void Init(IHandler handler, Item_t_fishing_handbook fishinghandbook, uint itemID)
        {
            this.m_HandBook = fishinghandbook;
            this.m_handler = handler;
            this.FishID = itemID;
            Item_t_item cfgItem = Config_t_item.Singleton.GetConfig(itemID);

            if (cfgItem != null)
            {
                // The '#' is stripped so the hex fits the label's bracketed color markup.
                m_LabName.text = $"[{cfgItem.f_NameColor.Replace("#", "")}]{cfgItem.f_Name}";
                // ClearTx nulls m_imageAsset, so the check below always loads a new icon for this
                // fish.
                ClearTx();
                if (m_imageAsset == null)
                {
                    m_imageAsset = new ImageAssetItem("ItemIcon/", cfgItem.f_IconName);
                    m_imageAsset.Load(() =>
                    {
                        m_TxIcon.mainTexture = m_imageAsset.TexObject;
                    });
                }

                Dictionary<uint, bool> dic = CSingleton<ClientFish>.Singleton.myHandbookDir;
                if (dic.ContainsKey(itemID))
                {
                    m_TxIcon.color = Color.white;
                    // GetComponent reads the UISprite on this cell's own object, so the cell
                    // background is tinted along with the icon.
                    GetComponent<UISprite>().color = Color.white;
                    // TryGetValue writes straight into isLightUp; true hides the red point and
                    // false shows it.
                    if(dic.TryGetValue(itemID, out isLightUp))
                    {
                        m_RedPoint.SetActive(!isLightUp);
                    }
                } else
                {
                    m_TxIcon.color = Color.black;
                    GetComponent<UISprite>().color = Color.black;
                    m_RedPoint.SetActive(false);
                }
            }
        }

        public void ClearTx()
        {
            if (m_imageAsset != null)
            {
                m_imageAsset.Destroy();
                m_imageAsset = null;
                m_TxIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Sets only the red point; isLightUp is left as it is.
        /// </summary>
        public void UpdateInfo(bool isShowRedPoint)
        {
            m_RedPoint.SetActive(isShowRedPoint);
        }
    }
}
