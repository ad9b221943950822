/*
 * Shows one head-frame reward row of the family help window. It loads the frame icon and prints
 * the kinship total that unlocks the frame. It then picks one of three states from the highest
 * kinship value and whether the frame item is owned. The owning UI_FamilyHelp passes itself into
 * Show, and the activate button calls back into it. After the server answer, the window calls
 * RefreshActiveState again on every row.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FamilyHelp : MonoBehaviour
    {
        [SerializeField]
        private UITexture            txIcon;
        [SerializeField]
        private GameObject           noActivated;
        [SerializeField]
        private GameObject           activated;
        [SerializeField]
        private UILabel              lblKinship;
        [SerializeField]
        private GameObject           btnActive;

        private ImageAssetItem iconAsset;
        private UI_FamilyHelp  helpWnd;
        private Item_t_family_head_frame config;

        private void Awake()
        {
            // The handler reads helpWnd and config, which only Show assigns, so a click before
            // Show has nothing to act on.
            UIEventListener.Get(btnActive).onClick = OnClickBtnActive;
        }

        /// <summary>
        /// 显示 （如果是重新开始显示，刷新按钮状态）
        /// </summary>
        public void Show(uint maxValue, Item_t_family_head_frame config, UI_FamilyHelp wnd)
        {
            helpWnd = wnd;
            this.config = config;
            gameObject.SetActive(true);
            // RefreshActiveState reads config, so config must be assigned above before this call.
            RefreshActiveState(maxValue);
            string strIconName = ItemCommonDef.GetPlayerFrameName(config.f_Head_Frame);
            iconAsset = new ImageAssetItem("ItemIcon/", strIconName, true);
            iconAsset.Load(delegate
            {
                txIcon.mainTexture = iconAsset.TexObject;
            });
            lblKinship.text = config.f_Total_Kinship.ToString();
        }

        private void OnDestroy()
        {
            if (null != iconAsset)
            {
                iconAsset.Destroy();
                iconAsset          = null;
                txIcon.mainTexture = null;
            }
        }

        private void OnClickBtnActive(GameObject go)
        {
            helpWnd.ActiveHeadFrame(config.f_Head_Frame);
        }

        public void RefreshActiveState(uint maxValue)
        {
            // Example: maxValue 120 and f_Total_Kinship 100 give bLevelUp true; with an item count
            // of 0, only the activate button shows and the icon is tinted black. Once the item is
            // owned, only the activated marker shows and the icon turns white.
            bool bLevelUp = maxValue >= config.f_Total_Kinship;
            bool bShow    = CSingleton<ClientItem>.Singleton.GetItemAllCount(config.f_Head_Frame) != 0;
            activated.SetActive(bShow);
            noActivated.SetActive(!bShow && !bLevelUp);
            btnActive.SetActive(!bShow && bLevelUp);
            txIcon.color = bShow ? Color.white : Color.black;
        }
    }
}
