/*
 * Shows aquarium history as a grid. OnShowWnd takes a FishDayData list from the window data, and
 * SortData turns it into date header rows followed by event rows. The background texture is loaded
 * on show and released on hide, so each opening loads it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;
using Common;
using ClientData;

namespace Modules.UI
{
    public class UI_Aquarium_Data : UIWndBase
    {
        [SerializeField]
        private GameObject m_Btn_Close;

        [SerializeField]
        private UIGrid m_Obj_Content;

        [SerializeField]
        private GameObject m_Pre_DatePrefab;
        [SerializeField]
        private GameObject m_Pre_EventPrefab;

        [SerializeField]
        private UITexture m_Tex_BG;

        /// <summary>
        /// Null whenever the window is hidden; OnShowWnd loads it only when it is null.
        /// </summary>
        private ImageAssetItem ImageAsset = null;

        private List<UI_Aquarium_DataItem> datas = new List<UI_Aquarium_DataItem>();
        private List<FishDayData> dataList = new List<FishDayData>();

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_Btn_Close).onClick = OnClickReturn;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            if (this.ImageAsset == null)
            {
                ImageAsset = new ImageAssetItem("UI_BG/", "idol_road_popwnd");
                // The texture is assigned in the load callback, once the image is available.
                ImageAsset.Load(() =>
                {
                    m_Tex_BG.mainTexture = ImageAsset.TexObject;
                });
            }
            // Without data, the grid keeps whatever rows it already holds.
            if (wndData != null && wndData.ExData != null)
            {
                this.dataList = (List<FishDayData>)wndData.ExData;
                SortData();
            }
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
        }

        private void InitDataShow()
        {

        }

        private void SortData()
        {
            uint date = 0;
            NGUITools.DestroyChildren(m_Obj_Content.transform);
            // Walks the list from last to first and inserts a header whenever a row's day differs
            // from the previous row's. Example: days 3, 3, 4 give header 4, its event, header 3
            // and two events. date starts at 0, so the first row gets a header unless its day is
            // 0.
            for (int i = this.dataList.Count - 1; i >= 0; i--)
            {
                if (this.dataList[i].day != date)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(m_Pre_DatePrefab);
                    // Earlier rows are removed above, so showing the window again rebuilds the list.
                    obj.transform.parent = m_Obj_Content.transform;
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<UI_Aquarium_DataItem>().InitData(ParseData(this.dataList[i].year, this.dataList[i].month, this.dataList[i].day));
                    date = this.dataList[i].day;
                }

                GameObject eventObj = UnityEngine.Object.Instantiate(m_Pre_EventPrefab);
                eventObj.transform.parent = m_Obj_Content.transform;
                eventObj.transform.localScale = Vector3.one;
                eventObj.GetComponent<UI_Aquarium_DataItem>().InitEvent(this.dataList[i].oldroleid, this.dataList[i].action, this.dataList[i].itemnum,this.dataList[i].itemid);

            }

            // Lays out the newly added children in the grid.
            m_Obj_Content.Reposition();
        }

        private string ParseData(uint year, uint month, uint day)
        {
            // No zero padding: year 1, month 2, day 3 gives "1-2-3".
            return string.Format("{0}-{1}-{2}", year, month, day);
        }

        private void OnClickReturn(GameObject go)
        {
            Close();
        }

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_aquarium_data;
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Destroying and nulling the asset lets the next OnShowWnd reload it; clearing
            // mainTexture stops the texture slot from pointing at the released image.
            if (this.ImageAsset != null)
            {
                this.ImageAsset.Destroy();
                this.ImageAsset = null;
                m_Tex_BG.mainTexture = null;
            }
        }
    }
}
