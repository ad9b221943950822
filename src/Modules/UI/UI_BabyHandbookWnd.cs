/*
 * Shows the baby handbook. Each show loads the album background, wires the back button to close
 * the window, and rebuilds the item list from ClientBaby's handbook dictionary before
 * repositioning the table. Hiding destroys the loaded background and clears the texture, so the
 * next show loads it again.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;


namespace Modules.UI
{
    public class UI_BabyHandbookWnd : UIWndBase
    {
        [SerializeField] private GameObject m_backBtn;
        [SerializeField] private UITexture m_bg;

        [SerializeField] private GameObject m_prefab;
        [SerializeField] private UITable m_table;

        private ImageAssetItem m_assetImage;
        public static void Create()
        {
            UIManager.ShowUISync(UIFlag.ui_baby_house, UIFlag.ui_baby_handbook);
        }
        protected override void SetWndFlag()
        {
            // The window id is set here instead of through a UIFlag property override.
            m_UIID = UIFlag.ui_baby_handbook;
        }
        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_15/Anchor_TL"),
                     ESafeArea.Left);
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);

            m_assetImage = new Common.ImageAssetItem("Baby/", "albumBg");
            m_assetImage.Load(() =>
            {
                m_bg.mainTexture = m_assetImage.TexObject;
            });

            // Assigning onClick replaces the handler from any earlier show, so repeated shows do
            // not stack handlers.
            UIEventListener.Get(m_backBtn).onClick = (go) =>
            {
                Close();
            };

            var parent = m_table.gameObject;
            // Walks the children from last to first so that removing one does not shift the
            // indexes still to visit. The template prefab and any children without an item
            // component are kept.
            for (int i = parent.transform.childCount - 1; i >= 0; i--)
            {
                var child = parent.transform.GetChild(i).gameObject;
                if (child != m_prefab && child.GetComponent<UI_Baby_HandbookItem>() != null)
                    NGUITools.Destroy(child);
            }

            // Removes items from an earlier show, then adds one item per handbook entry.
            // The stored value is cast to EBabyHandbookState.
            foreach (var item in CSingleton<ClientBaby>.Singleton.handbookDic)
            {
                var obj = NGUITools.AddChild(parent, m_prefab);
                var comp = obj.GetComponent<UI_Baby_HandbookItem>();
                comp.Init(item.Key, (EBabyHandbookState)item.Value, OnItemClickCallback);
            }
            // Lays out the newly added items.
            m_table.Reposition();
        }

        private void OnItemClickCallback(uint itemId)
        {
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();

            if (m_assetImage != null)
            {
                m_assetImage.Destroy();
                m_assetImage = null;
                m_bg.mainTexture = null;
            }
        }


    }
}
