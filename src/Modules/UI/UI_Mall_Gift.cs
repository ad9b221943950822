using System;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The mall's gift pack view. The mall window reads whether it is shown and the lovers-cloths
    /// index of the previewed outfit, and hides it when another tab is chosen; its cells buy a
    /// pack or show a pack's info through it.
    /// </summary>
    public class UI_Mall_Gift : MonoBehaviour
    {
        [SerializeField] private GameObject root;

        /// <summary>Told when the previewed outfit changes.</summary>
        public Action OnChangeModel;

        [HideInInspector] public bool IsSelf = true;

        private bool isShow;
        private uint loversClothsIndex;

        public bool IsShow
        {
            get { return isShow; }
        }

        /// <summary>0 when the previewed outfit has no lovers cloths.</summary>
        public uint LoversClothsIndex
        {
            get { return loversClothsIndex; }
        }

        public void Hide()
        {
            if (isShow)
            {
                isShow = false;
                loversClothsIndex = 0;
                root.SetActive(false);
                if (OnChangeModel != null)
                    OnChangeModel();
            }
        }

        public void BuyGift(uint itemID)
        {
            UI_QuickBuyWnd.QuickBuyExData quickBuyExData = new UI_QuickBuyWnd.QuickBuyExData();
            quickBuyExData.buyID = itemID;
            quickBuyExData.buyCount = 1;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, quickBuyExData);
        }

        public void ShowGiftInfo(ClientItemData item)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_mall, item, UIFlag.none);
        }
    }
}
