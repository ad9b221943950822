/*
 * Shows the rank reward preview for one god in a recycled scroll list. ShowUI reads the god's name
 * and its list of rank reward config indices. ShowPanel sets up the pooled cells once and sizes
 * the list to that count. The wrap helper then calls OnInitializeItem to fill each visible cell
 * through its FetaRewardItemCtrl.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// 祭祀奖励预览
    /// </summary>
    public class FetaRewardPreviewCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject closeBtn;

        [SerializeField]
        private UILabel nameLbl;

        [SerializeField]
        private GameObject prefab;


        [SerializeField]
        private UIWrapContentHelper contentHelper;

        /// <summary>
        /// Pooled row scripts in the order PrepareCell returned them, indexed by wrapIndex.
        /// </summary>
        List<FetaRewardItemCtrl> FetaRewardList = new List<FetaRewardItemCtrl>();

        #region ========================== Private Variables ==========================
        private GameObject obj;

        private uint[] indexArray;

        private Item_t_god CurrGodCfg;

        private int nowCount = 0;
        #endregion

        #region ========================== Private Properties =========================

        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                {
                    obj = this.gameObject;
                }
                return obj;
            }
        }

        #endregion

        void Start()
        {
            UIEventListener.Get(closeBtn).onClick = delegate (GameObject go)
            {
                cachedGameObject.SetActive(false);
            };
        }


        public void ShowUI(uint godId)
        {
            // godId must have a god config, because its fields are read directly.
            CurrGodCfg = Config_t_god.Singleton.GetConfig(godId);
            nameLbl.text = CurrGodCfg.f_GodName;

            indexArray = GameHelper.ParseUIntArray(CurrGodCfg.f_SacrificeRankIndex);

            nowCount = indexArray.Length;
            ShowPanel();
            cachedGameObject.SetActive(true);
        }

        private void ShowPanel()
        {
            // The callback and cells are set up only once, so repeated ShowUI calls reuse the same
            // pool.
            if (contentHelper.onInitItem == null)
            {
                contentHelper.onInitItem = OnInitializeItem;
            }
            if (false == contentHelper.WasInitPrefab)
            {
                List<GameObject> goodList = contentHelper.PrepareCell(prefab);
                for (int i = 0, cnt = goodList.Count; i < cnt; i++)
                {
                    var goodScript = goodList[i].GetComponent<FetaRewardItemCtrl>();
                    FetaRewardList.Add(goodScript);
                }
            }
            contentHelper.SetItemRange(nowCount);
            contentHelper.ResetPanelAndClildPos();
        }

        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // minIndex is used as the data row; rows at or past the list length leave the cell as
            // it was.
            if (minIndex < nowCount)
            {
                // Each row after the first passes the previous row's config index so it can show a
                // range. With indices 5, 6, 7, row 2 calls ShowInfo(7, 6).
                if (minIndex - 1 >= 0)
                {
                    FetaRewardList[wrapIndex].ShowInfo(indexArray[minIndex], (int)indexArray[minIndex-1]);
                }
                else
                {
                    FetaRewardList[wrapIndex].ShowInfo(indexArray[minIndex]);
                }
            }
        }
    }
}
