/*
 * A window opened over the personal info window that shows as many photo cells as the PhotoData
 * passed as extra data asks for. Each show destroys the cells from the previous show, then clones
 * the template cell m_Cell under the grid m_ShowNum times, passing each clone its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network;

namespace Modules.UI
{
    public class UI_MorePhotoWnd : UIWndBase
    {
        [SerializeField]
        private UITextureEx m_bg;

        [SerializeField]
        private GameObject BtnClose;
        [SerializeField]
        private UI_Cell_PhotoNew m_Cell;
        [SerializeField]
        private UIGrid m_Grid;

        private List<int> m_PhotoIndexList = new List<int>();

        private List<GameObject> m_CellList = new List<GameObject>();

        private PhotoData m_photoData;

        public static void Create(PhotoData exData)
        {
            UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_more_photo, UIFlag.none, false, exData, UIFlag.none);
        }
        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_more_photo;
        }
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_bg.SetMainTexture("CommonTex/", "panel_bg_new");
            UIEventListener.Get(BtnClose).onClick = OnCloseClick;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            if (wndData != null && wndData.ExData != null)
            {
                m_photoData = wndData.ExData as PhotoData;
                // A count of 0 or less leaves the grid with no cells after the clear below.
                int photoNum = m_photoData.m_ShowNum;
                // Cells from the previous show are removed before a new set is added.
                for (int i = 0; i < m_CellList.Count; ++i)
                {
                    // The null check skips entries whose objects are already gone.
                    if (m_CellList[i] != null)
                        NGUITools.Destroy(m_CellList[i]);
                }
                m_CellList.Clear();
                for (int i = 0; i < photoNum; ++i)
                {
                    // Each clone is activated explicitly and given its index, from 0 to m_ShowNum
                    // - 1; for example, three cells get 0, 1 and 2.
                    GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Cell.gameObject);
                    m_CellList.Add(go);
                    go.SetActive(true);
                    go.GetComponent<UI_Cell_PhotoNew>().InitUI(i);
                    
                }

            }
        }
        public override void OnHideWnd()
        {
            base.OnHideWnd();
        }

        public void OnCloseClick(GameObject go)
        {
            Close();
        }


        /// <summary>
        /// Extra data for Create: how many photo cells to show, plus a flag that defaults to true.
        /// </summary>
        public class PhotoData
        {
            public int m_ShowNum;
            public bool m_isSelf = true;
        }
    }
}
