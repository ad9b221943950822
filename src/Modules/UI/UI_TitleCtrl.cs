using System.Collections.Generic;
using ClientData;
using Common.Messenger;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// The title page of the honour window: one row for each title, the tip that tells where a
    /// title comes from, and the requests that wear a title or take it off.
    /// </summary>
    public class UI_TitleCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject node;
        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private UI_TitleItemCtrl itemTemplate;
        [SerializeField]
        private TitlePathTipsCtrl pathTips;

        private List<UI_TitleItemCtrl> itemList = new List<UI_TitleItemCtrl>();

        /// <summary>
        /// Shown, the page lists the titles and follows the title syncs; hidden, it lets them go.
        /// </summary>
        public void SetNodeState(bool show)
        {
            node.SetActive(show);
            Messenger.RemoveListener("RefreshTitleList", RefreshList);
            if (show)
            {
                Messenger.AddListener("RefreshTitleList", RefreshList);
                RefreshList();
            }
            else
            {
                HidePathTips();
                foreach (UI_TitleItemCtrl item in itemList)
                {
                    item.HideUI();
                }
            }
        }

        private void RefreshList()
        {
            List<TitleInfo> titles = CSingleton<ClientHonor>.Singleton.TitleList;
            for (int i = 0; i < titles.Count; i++)
            {
                if (i >= itemList.Count)
                {
                    itemList.Add(NGUITools.AddChild(grid.gameObject, itemTemplate.CachedGameObject).GetComponent<UI_TitleItemCtrl>());
                }
                itemList[i].ShowUI(titles[i], this);
            }
            for (int i = titles.Count; i < itemList.Count; i++)
            {
                itemList[i].HideUI();
                itemList[i].CachedGameObject.SetActive(false);
            }
            grid.Reposition();
        }

        public void ShowPathTips(string path, Vector3 pos)
        {
            pathTips.ShowTips(path, pos);
        }

        public void HidePathTips()
        {
            pathTips.Hide();
        }

        public void EquipTitle(ushort titleId)
        {
            CSingleton<ClientHonor>.Singleton.EquipTitle(titleId);
        }

        public void UnequipTitle()
        {
            CSingleton<ClientHonor>.Singleton.UnequipTitle();
        }

        private void OnDestroy()
        {
            Messenger.RemoveListener("RefreshTitleList", RefreshList);
        }
    }
}
