/*
 * Lists the merge entries from ClientPlayer that can be exchanged and are not yet unlocked, with
 * one cell each under a grid, and sends an exchange request when a cell asks for one. The success
 * message "OnBeautifyExchangeSuc" is subscribed in Awake and dropped in OnDestroy. Its handler
 * hides the exchanged cell, refreshes the rest, and unlocks the matching card in a
 * UI_DecorateNewCtrl on the same GameObject.
 */
using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_ExchangeCtrl:UI_BaseWidget, UI_CellExchangeItem.IHandler
    {
        [SerializeField] UIGrid m_ItemGrid;

        [SerializeField] UI_CellExchangeItem m_Cell;

        [SerializeField] UIScrollView m_ScrollView;

        [SerializeField] GameObject m_ExchangeTag;

        List<UI_CellExchangeItem> m_CellExchangeList = new List<UI_CellExchangeItem>();

        /// <summary>
        /// The entries shown as cells, filled once in Awake. Start uses its count to show or hide
        /// the exchange tag.
        /// </summary>
        List<ExchangeData> m_CanExchangeList = new List<ExchangeData>();

        public void Awake()
        {
            Messenger<ushort>.AddListener("OnBeautifyExchangeSuc", BeautifyExchangeRes);

            foreach (var data in ClientPlayer.Singleton.GetAllMerge)
            {
                if (data.Value.m_isExchange && !ClientPlayer.Singleton.isUnlock(EBeautifySetting.CardMerge, data.Value.m_MergeId))
                    m_CanExchangeList.Add(data.Value);
            }

            for (int i = 0; i < m_CanExchangeList.Count; i++)
            {
                UI_CellExchangeItem item;
                // Reuses a cell that already sits at this position, otherwise clones the template
                // under the grid. Each cell is named by its merge id.
                if (i < m_CellExchangeList.Count)
                {
                    item = m_CellExchangeList[i];
                }
                else
                {
                    item = m_Cell.Instantiate(m_ItemGrid.transform);
                }

                item.Init(m_CanExchangeList[i], this);
                item.Show = true;
                item.name = m_CanExchangeList[i].m_MergeId.ToString();

                m_CellExchangeList.Add(item);
            }

            m_ItemGrid.Reposition();
        }

        private void Start()
        {
            bool hasMerge = (m_CanExchangeList.Count > 0);
            m_ExchangeTag.SetActive(hasMerge);
        }

        /// <summary>
        /// 兑换
        /// </summary>
        public void OnClickExchange(UI_CellExchangeItem w)
        {
            if (w != null)
            {
                // The merge id is narrowed to ushort for the request. The reply arrives later
                // through BeautifyExchangeRes.
                ushort id = (ushort)w.Data.m_MergeId;
                ClientPlayer.Singleton.SendMsgBeautifyExchange(id);
            }
        }
        void BeautifyExchangeRes(ushort exchangeID)
        {
            // Cells are matched by merge id. The exchanged cell is hidden, not removed, so it
            // stays in m_CellExchangeList and is matched again on later replies.
            for (int i = 0; i < m_CellExchangeList.Count; i++)
            {
                if (m_CellExchangeList[i].Data.m_MergeId == exchangeID)
                    m_CellExchangeList[i].Show = false;
                else
                    m_CellExchangeList[i].RefreshUI();
            }

            m_ItemGrid.Reposition();

            // Repositions once to close the gap, then disables the grid and moves the scroll view
            // back to its start.
            m_ItemGrid.enabled = false;
            m_ScrollView.ResetPosition();

            UI_DecorateNewCtrl ctrl = gameObject.GetComponent<UI_DecorateNewCtrl>();
            if (ctrl != null)
            {
                // Unlocks only the first card whose f_Index equals the exchanged id, and records
                // that unlock in ClientPlayer.
                for (int i = 0; i < ctrl.AllCard.Count; i++)
                {
                    if (ctrl.AllCard[i].Config.f_Index == exchangeID)
                    {
                        ctrl.AllCard[i].Unlock();
                        ClientPlayer.Singleton.AddUnlockBeautify((byte)ctrl.AllCard[i].type, (ushort)ctrl.AllCard[i].Config.f_Index);
                        break;
                    }
                }
            }            

            UIMessageMgr.ShowMessageTips(Localization.Get("兑换成功"));
        }

        private void OnDestroy()
        {
            Messenger<ushort>.RemoveListener("OnBeautifyExchangeSuc", BeautifyExchangeRes);
        }
    }
}
