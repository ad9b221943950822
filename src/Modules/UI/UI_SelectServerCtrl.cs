/*
 * Shows the server list popup. It loads the row prefab once, sizes a wrap-content list to the
 * number of servers in ClientServer, and has each row set itself up for its index range. Closing,
 * by the button or by an OnServerSelect broadcast, returns the login window to its main state. The
 * loading coroutine and OnDestroy share m_asset.
 */
using UnityEngine;
using System.Collections;
using ClientData;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_SelectServerCtrl : MonoBehaviour
    {
        #region 界面对象
        [SerializeField]
        private UIWrapContentHelper m_UIWrapContentHelper;
        [SerializeField]
        private UIButton m_ButtonClose;
        #endregion

        #region 数据定义
        // 服务器列表
        private List<UI_Cell_ServerRow> m_PhotoRowList = new List<UI_Cell_ServerRow>();
        // 总大区数量
        private int m_maxServerItemCount = 2;
        /// <summary>
        /// Holds the row prefab load. OnDestroy destroys and clears it, and the coroutine stops
        /// waiting once it is null.
        /// </summary>
        private NGUIAssetItem m_asset = null;
        #endregion


        #region MonoBehaviour
        void Start()
        {
            // Read once in Start, so servers added later are counted only when the popup is
            // created again.
            m_maxServerItemCount = CSingleton<ClientServer>.Singleton.GetServerData().Count;
            m_UIWrapContentHelper.onInitItem = OnInitializeItem;
            UICoroutine.uiCoroutine.StartCoroutine(OnShowPhotoItemsAsync());
            EventDelegate.Add(m_ButtonClose.onClick, CloseClick);

            AddMessenger();
        }

        #region 消息处理
        void AddMessenger()
        {
            Messenger<ServerData>.AddListener(BaseEvent.OnServerSelect, OnServerSelect);
        }

        void RemoveMessenger()
        {
            Messenger<ServerData>.RemoveListener(BaseEvent.OnServerSelect, OnServerSelect);
        }
        #endregion

        #region 元素初始化
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // wrapIndex selects a recycled row of m_PhotoRowList, which the prefab load below fills
            // before the layout is set up.
            m_PhotoRowList[wrapIndex].InitData(minIndex, maxIndex, m_maxServerItemCount);
        }

        private IEnumerator OnShowPhotoItemsAsync()
        {
            // The row prefab is loaded only once per helper. On later opens the helper reuses the
            // existing cells, which are collected from its children.
            bool isPrefabReady = m_UIWrapContentHelper.WasInitPrefab;
            if (!m_UIWrapContentHelper.WasInitPrefab)
            {
                m_asset = new NGUIAssetItem(UIFlag.ui_login, "ui_cell_serverrow");
                m_asset.Load(
                    () =>
                    {
                        GameObject go = m_asset.Prefab as GameObject;
                        // Only cells from PrepareCell that carry a UI_Cell_ServerRow join the row
                        // list; the rest are skipped.
                        List<GameObject> cellItemList = m_UIWrapContentHelper.PrepareCell(go);
                        for (int i = 0; i < cellItemList.Count; ++i)
                        {
                            UI_Cell_ServerRow itemCell = cellItemList[i].GetComponent<UI_Cell_ServerRow>();
                            if (null != itemCell)
                            {
                                m_PhotoRowList.Add(itemCell);
                            }
                        }
                        isPrefabReady = true;
                    });
            }
            else
            {
                // Passing true also collects rows whose objects are inactive.
                m_PhotoRowList.AddRange(m_UIWrapContentHelper.WrapContent.GetComponentsInChildren<UI_Cell_ServerRow>(true));
            }

            // Layout is set up once the asynchronous prefab load has finished; a popup destroyed
            // meanwhile drops its load, and the wait ends.
            yield return null;
            while (!isPrefabReady)
            {
                if (m_asset == null)
                {
                    yield break;
                }
                yield return null;
            }
            ShowCurrentTypeItem(true);
        }

        /// <summary>
        /// Sets the item range to the server count, then either resets the panel and child
        /// positions or refreshes every item. Only the reset path is used in this class.
        /// </summary>
        private void ShowCurrentTypeItem(bool isResetPanel)
        {
            m_UIWrapContentHelper.SetItemRange(m_maxServerItemCount);
            if (isResetPanel)
            {
                m_UIWrapContentHelper.ResetPanelAndClildPos();
            }
            else
            {
                m_UIWrapContentHelper.UpdateAllItem();
            }
        }
        #endregion

        #region 响应函数
        private void CloseClick()
        {
            // Closing only changes the login state to Main; the login window then hides the server
            // panel.
            Messenger<LoginWndState>.Broadcast(BaseEvent.OnLoginStateChange, LoginWndState.Main);
        }

        private void OnServerSelect(ServerData _data)
        {
            // Selecting a server closes the popup the same way the close button does.
            CloseClick();
        }
        #endregion

        void OnDestroy()
        {
            // Removes the listener added in Start before releasing the prefab load.
            RemoveMessenger();
            if (m_asset != null)
            {
                m_asset.Destroy();
                m_asset = null;
            }
        }
        #endregion
    }
}
