/*
 * Lays a fixed set of song cells over a slice of a flat song list, starting at index min. Cell i
 * shows list[min + i] and hides once that index passes the end; max is not read. SavaSongItem
 * registers the row's cells with the singleton that belongs to the given panel.
 */
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SongRow : MonoBehaviour
    {
        [SerializeField] UI_Cell_SongItem[] m_ArrayItem;

        public void InitData(int min, int max, List<ClientData.SongItemData> list, UIWndBase wnd, UIScrollView scrollView, ClientData.eSongPanel panelType = ClientData.eSongPanel.RoomSettingPanel, MusicLanguage ml = MusicLanguage.Max, bool isSearch = false)
        {
            int listCount = list.Count;
            for (int i = 0; i < m_ArrayItem.Length; i++)
            {
                // Example: three cells, min 6 and a list of 8 show items 6 and 7 and hide the
                // third cell.
                if (min + i >= listCount)
                {
                    m_ArrayItem[i].HideUI();
                }
                else
                {
                    // 在创建房间时，只有随机时，不显示（但允许搜索随机，收藏显示）
                    if ((panelType == ClientData.eSongPanel.RoomSettingPanel)
                        && listCount.Equals(1)
                        && (!isSearch) 
                        && (ml != MusicLanguage.Collect) )
                    {
                        // This check does not depend on i, so in room settings a one-entry list
                        // hides the whole row unless it comes from a search or the Collect
                        // language.
                        m_ArrayItem[i].HideUI();
                    }
                    else
                    {
                        m_ArrayItem[i].InitUI(list[min + i], wnd, min + i, scrollView, panelType);
                    }
                }
            }
        }

        public void HideAllItem()
        {
            if (null != m_ArrayItem)
            {
                var count = m_ArrayItem.Length;
                for (int i = 0; i < count; i++)
                {
                    m_ArrayItem[i].HideUI();
                }
            }
        }

        /// <summary>
        /// Registers every cell, hidden ones included; panel types other than the two handled
        /// register nothing.
        /// </summary>
        public void SavaSongItem(eSongPanel panelType)
        {
            if (null != m_ArrayItem)
            {
                if (panelType == eSongPanel.MusicPlayerPanel)
                {
                    var count = m_ArrayItem.Length;
                    for (int i = 0; i < count; i++)
                    {
                        CSingleton<ClientMusicPlayer>.Singleton.AddAllSong(m_ArrayItem[i]);
                    }
                }
                else if (panelType == eSongPanel.RoomSettingPanel)
                {
                    var count = m_ArrayItem.Length;
                    for (int i = 0; i < count; i++)
                    {
                        CSingleton<ClientRoom>.Singleton.AddAllSong(m_ArrayItem[i]);
                    }
                }
            }
        }
    }
}
