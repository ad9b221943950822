/*
 * One row in an exchange list: it shows the materials an exchange needs and the card it yields,
 * and forwards a click on the exchange button to an IHandler. Init first releases the previous
 * textures and assets through ClearData, then reuses material cells already created by index and
 * adds new ones from the m_CellMaterial template for the rest. Each material gets its own icon
 * load, tracked in m_TxList and m_AssetList by position so ClearData can blank and destroy them
 * later. The reward card's name and icon come from the beautify card config for m_MergeId.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_CellExchangeItem : UI_BaseWidget
    {
        [SerializeField] private UIGrid m_MaterialGrid;

        [SerializeField] private GameObject m_CellMaterial;

        [SerializeField] private UIScrollView m_materialScrollView;

        [SerializeField] private UITextureEx m_bg;

        [SerializeField] private UITexture m_TxIcon;

        [SerializeField] private UILabel m_labelName;

        [SerializeField] private UISprite m_BtnExchange;

        /// <summary>
        /// Material cells created so far; they are kept across Init calls and reused by index, and
        /// ClearData does not empty this list.
        /// </summary>
        private List<GameObject> m_CellMaterialList = new List<GameObject>();
        private List<UITexture> m_TxList = new List<UITexture>();
        private List<ImageAssetItem> m_AssetList = new List<ImageAssetItem>();
        private ImageAssetItem m_ExchangeImgAsset;
        private ClientData.ExchangeData m_data;

        public ClientData.ExchangeData Data { get { return m_data; } }

        private IHandler m_handler;

        /// <summary>
        /// Implemented by the owner of the list to receive exchange-button clicks together with the
        /// clicked row.
        /// </summary>
        public interface IHandler
        {
            void OnClickExchange(UI_CellExchangeItem w);
        }

        public void Awake()
        {
            // Sets the fixed background and wires the exchange button once, when the component
            // wakes.
            m_bg.SetMainTexture("CommonTex/", "ItemBG_8");
            UIEventListener.Get(m_BtnExchange.cachedGameObject).onClick = OnExchangeClick;
        }

        public UI_CellExchangeItem Instantiate(Transform parent)
        {
            return Instantiate<UI_CellExchangeItem>(parent);
        }

        public void Init(ClientData.ExchangeData data, IHandler handler)
        {
            m_handler = handler;
            m_data = data;
            // Releasing first keeps the texture and asset lists matching only the new config list.
            ClearData();
            for (int i = 0; i < data.m_ExchangeConfig.Count; i++)
            {
                UITexture m_Tx = null;
                // Cells beyond the current count are created from the template; e.g. with 2
                // existing cells and 4 configs, indexes 0 and 1 are reused and 2 and 3 are added
                // under the grid.
                if (i < m_CellMaterialList.Count)
                {
                    m_Tx = m_CellMaterialList[i].transform.Find("Tex_Icon").GetComponent<UITexture>();
                    UILabel m_LabeName = m_CellMaterialList[i].transform.Find("_@LabelName").GetComponent<UILabel>();
                    if (m_LabeName != null)
                    {
                        m_LabeName.text = data.m_ExchangeConfig[i].f_Name;
                    }
                    UILabel m_LabeCount = m_CellMaterialList[i].transform.Find("_@LabelCount").GetComponent<UILabel>();
                    if (m_LabeCount != null)
                    {
                        // The count shows 1 when the player's unlocked list already contains this
                        // material's f_Index, and 0 otherwise.
                        m_LabeCount.text = (ClientData.ClientPlayer.Singleton.unlockedList.Exists(e => e == data.m_ExchangeConfig[i].f_Index)) ? "1" : "0";
                    }

                }
                else
                {
                    GameObject _go = NGUITools.AddChild(m_MaterialGrid.gameObject, m_CellMaterial);
                    _go.SetActive(true);
                    m_CellMaterialList.Add(_go);
                    m_Tx = _go.transform.Find("Tex_Icon").GetComponent<UITexture>();
                    UILabel m_LabelNameItem = _go.transform.Find("_@LabelName").GetComponent<UILabel>();
                    if (m_LabelNameItem != null)
                    {
                        m_LabelNameItem.text = data.m_ExchangeConfig[i].f_Name;
                    }

                    UILabel m_LabelCount = _go.transform.Find("_@LabelCount").GetComponent<UILabel>();
                    if (m_LabelCount != null)
                    {
                        m_LabelCount.text = (ClientData.ClientPlayer.Singleton.unlockedList.Exists(e => e == data.m_ExchangeConfig[i].f_Index)) ? "1" : "0";
                    }
                }
                // Declared inside the loop, so each load callback captures its own asset and
                // texture rather than the last iteration's.
                ImageAssetItem m_imgAsset = null;
                if (m_Tx != null && m_imgAsset == null)
                {
                    m_imgAsset = new ImageAssetItem("Beautify/Icon", data.m_ExchangeConfig[i].f_Icon);
                    m_imgAsset.Load(() =>
                    {
                        m_Tx.mainTexture = m_imgAsset.TexObject;
                    });
                }
                // Added even when null, so both lists hold one entry per config in the same order.
                m_AssetList.Add(m_imgAsset);
                m_TxList.Add(m_Tx);
            }

            // Repositions once after all cells exist, so the grid lays out the final set.
            m_MaterialGrid.Reposition();

            Item_t_beautify_card cfgCard = Config_t_beautify_card.Singleton.GetConfig(data.m_MergeId);
            if (cfgCard != null)
            {
                m_labelName.text = cfgCard.f_Name;
                // ClearData has already nulled this handle, so the reward icon is reloaded on
                // every Init.
                if (m_ExchangeImgAsset == null)
                {
                    m_ExchangeImgAsset = new ImageAssetItem("Beautify/Icon", cfgCard.f_Icon);
                    m_ExchangeImgAsset.Load(() =>
                    {
                        m_TxIcon.mainTexture = m_ExchangeImgAsset.TexObject;
                    });
                }
            }
        }

        /// <summary>
        /// 兑换
        /// </summary>
        public void OnExchangeClick(GameObject go)
        {
            if (m_handler != null)
            {
                m_handler.OnClickExchange(this);
            }
        }

        /// <summary>
        /// Blanks the material textures and destroys the material and reward icon assets; both
        /// material lists are emptied, so they do not grow with each Init.
        /// </summary>
        public void ClearData()
        {
            for (int i = 0; i < m_TxList.Count; i++)
            {
                if (m_TxList[i] != null)
                {
                    m_TxList[i].mainTexture = null;
                    m_TxList[i] = null;
                }
            }
            m_TxList.Clear();
            for (int i = 0; i < m_AssetList.Count; i++)
            {
                if (m_AssetList[i] != null)
                {
                    m_AssetList[i].Destroy();
                }
            }
            m_AssetList.Clear();
            if (m_ExchangeImgAsset != null)
            {
                m_ExchangeImgAsset.Destroy();
                m_ExchangeImgAsset = null;
                m_TxIcon.mainTexture = null;
            }
        }

        public void RefreshUI()
        {
            m_MaterialGrid.Reposition();
            // The grid component is turned off after this layout pass, and the scroll view then
            // moves back to its start.
            m_MaterialGrid.enabled = false;
            m_materialScrollView.ResetPosition();
        }

        void OnDestroy()
        {
            // Releases any icon assets still held when the row is destroyed.
            ClearData();
        }
    }
}
