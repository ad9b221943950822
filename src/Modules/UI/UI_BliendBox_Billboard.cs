using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The blind box mall's billboard: the pictures of t_blindbox_billboard up now, one at a
    /// time; a click shows the next.
    /// </summary>
    public class UI_BliendBox_Billboard : MonoBehaviour
    {
        [SerializeField] private UITexture m_TxPicture;

        private List<Item_t_blindbox_billboard> m_Boards = new List<Item_t_blindbox_billboard>();
        private int m_Index;
        private ImageAssetItem m_PictureElem;

        void Awake()
        {
            UIEventListener.Get(m_TxPicture.gameObject).onClick = go => ShowBoard(m_Index + 1);
        }

        public void Show()
        {
            m_Boards.Clear();
            DateTime now = ClientData.ClientPlayer.Singleton.CurDtServerTime;
            foreach (Item_t_blindbox_billboard board in Config_t_blindbox_billboard.Singleton.Array)
            {
                DateTime up, down;
                bool hasUp = DateTime.TryParse(board.f_UpTime, out up);
                bool hasDown = DateTime.TryParse(board.f_DownTime, out down);
                if ((!hasUp || now >= up) && (!hasDown || now < down))
                {
                    m_Boards.Add(board);
                }
            }
            gameObject.SetActive(true);
            ShowBoard(0);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void ShowBoard(int index)
        {
            if (m_Boards.Count == 0)
            {
                return;
            }
            m_Index = index % m_Boards.Count;
            if (m_PictureElem != null)
            {
                m_PictureElem.Destroy();
            }
            ImageAssetItem picture = new ImageAssetItem("BlindBox/", m_Boards[m_Index].f_AdvertisingPicture, true);
            m_PictureElem = picture;
            picture.Load(() =>
            {
                if (picture == m_PictureElem)
                {
                    m_TxPicture.mainTexture = picture.TexObject;
                }
            });
        }
    }
}
