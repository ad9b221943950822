/*
 * Manages the strip of photo cells on a profile, keeping a pool of cells cloned from a template
 * under a grid. ResetMine and ResetOtherPlayer size the strip from VIP photo limits, create cells
 * only when the pool is short, hide the extras and reposition the grid. HideUI forwards to each
 * pooled cell. InitializeItem and RefreshPhoto serve the wrap-content path, mapping any wrap index
 * onto m_TotalCount slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UIInfoCtrl_Photo : MonoBehaviour
    {
        /// <summary>
        /// Pool shared by both reset methods; cells are only ever hidden, never destroyed here, and
        /// are reused in order on the next reset.
        /// </summary>
        List<UI_Cell_PhotoNew> m_widgets = new List<UI_Cell_PhotoNew>();
        private int m_TotalCount = 4;

        [SerializeField]
        private UIWrapContent m_UIWrapContent;

        [SerializeField]
        private UI_Cell_PhotoNew m_template;

        [SerializeField]
        private UIGrid m_grid;

        int dataIndex;
        private void Start()
        {
        }

        private void InitializeItem(GameObject go, int wrapIndex, int realIndex)
        {
            // Maps realIndex, which may be negative or past the range, onto 0 to m_TotalCount - 1.
            // With 4 slots, 5 maps to 1, -1 to 3 and -4 to 0. The cell's object name is set to
            // that index.
            UI_Cell_PhotoNew cell = go.GetComponent<UI_Cell_PhotoNew>();

            dataIndex = Mathf.Abs(realIndex) % m_TotalCount;

            if (realIndex < 0 && dataIndex != 0)
            {
                dataIndex = m_TotalCount - dataIndex;
            }
            go.name = dataIndex.ToString();
            if (cell != null)
            {
                cell.InitUI(dataIndex);
            }
        }

        /// <summary>
        /// 刷新照片
        /// </summary>
        /// <param name="isResetPanel">是否为新获得照片</param>
        public void RefreshPhoto(bool isResetPanel)
        {
            // Fixes the wrap range to the slot count and re-initializes every item.
            m_UIWrapContent.minIndex = 0;
            m_UIWrapContent.maxIndex = m_TotalCount - 1;
            m_UIWrapContent.UpdateAllItem();
        }

        public void ResetOtherPlayer(ClientData.CommonPlayerInfo info)
        {
            // Uses the other player's VIP config: the photo count as it is while below
            // MaxPhotoCount, otherwise one fewer.
            uint photoNum = Config_t_vip.Singleton.GetConfig(info.VipLevel).f_PhotoNum;
            int num = (int)photoNum < ClientVIP.MaxPhotoCount ? (int)photoNum : (int)photoNum - 1;
            for (int i = 0; i < num; ++i)
            {
                UI_Cell_PhotoNew neWidget;
                if (i < m_widgets.Count)
                {
                    neWidget = m_widgets[i];
                }
                else
                {
                    neWidget = NGUITools.AddChild(m_grid.gameObject, m_template.gameObject).GetComponent<UI_Cell_PhotoNew>();
                    m_widgets.Add(neWidget);
                }
                neWidget.gameObject.SetActive(true);
                neWidget.InitUI(i, info);
            }
            for (int i = num; i < m_widgets.Count; ++i)
            {
                m_widgets[i].gameObject.SetActive(false);
            }
            m_grid.Reposition();
        }

        public void ResetMine(bool isOnUI)
        {
            // Your own photos get one extra slot while below the cap; isOnUI overrides this with
            // 4, the value Start passes.
            int num = 0;
            ClientVIP clientVip = CSingleton<ClientVIP>.Singleton;
            num = (int)clientVip.Config.f_PhotoNum;
            int showNum = num < ClientVIP.MaxPhotoCount ? num + 1 : num;

            if(isOnUI)
            {
                showNum = 4;
            }

            // Cells beyond showNum from an earlier call are hidden.
            for (int i = 0; i < showNum; ++i)
            {
                UI_Cell_PhotoNew neWidget;
                if (i < m_widgets.Count)
                {
                    neWidget = m_widgets[i];
                }
                else
                {
                    neWidget = NGUITools.AddChild(m_grid.gameObject, m_template.gameObject).GetComponent<UI_Cell_PhotoNew>();
                    m_widgets.Add(neWidget);
                }
                neWidget.gameObject.SetActive(true);
                neWidget.InitUI(i);
            }
            for (int i = showNum; i < m_widgets.Count; ++i)
            {
                m_widgets[i].gameObject.SetActive(false);
            }
            m_grid.Reposition();
        }

        public void HideUI()
        {
            for (int i = 0, count = m_widgets.Count; i < count; ++i)
            {
                m_widgets[i].HideUI();
            }
        }
    }
}
