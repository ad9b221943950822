using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 宝宝屋: one slot for each of the couple's babies. A born baby's slot opens its action menu,
    /// an unborn one's the embryo window. The buttons open the baby mall, album, handbook and game.
    /// </summary>
    public class UI_BabyHouseWnd : UI_AutoSortDepthWnd
    {
        [SerializeField]
        private GameObject m_btnClose;
        [SerializeField]
        private GameObject m_btnMall;
        [SerializeField]
        private GameObject m_btnAlbum;
        [SerializeField]
        private GameObject m_btnHandbook;
        [SerializeField]
        private GameObject m_btnGame;
        [SerializeField]
        private GameObject m_handbookRedPoint;
        [SerializeField]
        private UILabel m_babyTemplate;
        [SerializeField]
        private UIGrid m_grid;

        private List<UILabel> m_babyItems = new List<UILabel>();

        protected override UIFlag UIFlag { get { return UIFlag.ui_baby_house; } }

        public static void Create(UIFlag hideID)
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_house, UIFlag.none, false, null, hideID);
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            m_babyTemplate.gameObject.SetActive(false);
            UIEventListener.Get(m_btnClose).onClick = delegate { Close(); };
            UIEventListener.Get(m_btnMall).onClick = delegate { UI_BabyMallWnd.Create(); };
            UIEventListener.Get(m_btnAlbum).onClick = delegate { UI_BabyAlbumWnd.Create(); };
            UIEventListener.Get(m_btnHandbook).onClick = delegate { UI_BabyHandbookWnd.Create(); };
            UIEventListener.Get(m_btnGame).onClick = delegate { UI_BabyGameWnd.Create(); };
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ResetWnd();
        }

        /// <summary>Shows the babies again, after one is born, named, forgotten or comes back.</summary>
        public void ResetWnd()
        {
            List<BabyInfo> babies = CSingleton<ClientBaby>.Singleton.Babies;
            for (int i = 0; i < babies.Count; ++i)
            {
                if (m_babyItems.Count <= i)
                {
                    m_babyItems.Add(NGUITools.AddChild(m_grid.gameObject, m_babyTemplate.gameObject).GetComponent<UILabel>());
                }
                UILabel item = m_babyItems[i];
                BabyInfo baby = babies[i];
                item.text = baby.EnumStage == BabyInfo.Stage.Unknow ? Localization.Get("胚胎") : baby.ColoredName;
                item.gameObject.SetActive(true);
                UIEventListener.Get(item.gameObject).onClick = delegate { OnClickBaby(baby.m_nID); };
            }
            for (int i = babies.Count; i < m_babyItems.Count; ++i)
            {
                m_babyItems[i].gameObject.SetActive(false);
            }
            m_grid.Reposition();
            m_handbookRedPoint.SetActive(CSingleton<ClientBaby>.Singleton.isHasNewHandbook);
        }

        private void OnClickBaby(uint babyID)
        {
            BabyInfo baby = CSingleton<ClientBaby>.Singleton.GetBabyByID(babyID);
            if (baby == null)
            {
                return;
            }
            if (baby.EnumStage == BabyInfo.Stage.Unknow)
            {
                UI_BabyEmbryoWnd.Create(babyID);
            }
            else
            {
                UI_BabyQuickActionWnd.Create(babyID, ResetWnd);
            }
        }
    }
}
