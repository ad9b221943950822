/*
 * One selectable cell in the quick-decompose list. ShowUI loads the item icon, name and remaining
 * time and reflects the current selection. A click flips IsSelect on the shared item data and
 * broadcasts Str_ResetResolveRewardUI so the window's totals follow.
 */
using Common;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public class UI_QuickResolveItem : MonoBehaviour
    {
        [SerializeField] private UITexture  Icon;
        [SerializeField] private UILabel Name;
        [SerializeField] private UILabel Type;
        [SerializeField] private Transform CheckedMark;

        private ClientItemData itemData;
        private ImageAssetItem asset;
        private bool isUpdateDate;

        void Awake()
        {
            UIEventListener.Get(this.gameObject).onClick = OnClickSelf;
            // The mark starts visible; ShowUI then sets it from the item's selection state.
            CheckedMark.gameObject.SetActive(true);
        }

        private void OnClickSelf(GameObject go)
        {
            itemData.IsSelect = !itemData.IsSelect;
            CheckedMark.gameObject.SetActive(itemData.IsSelect);
            Common.Messenger.Messenger.Broadcast(UI_QuickResolve.Str_ResetResolveRewardUI);
        }

        public void ShowUI(ClientItemData data)
        {
            gameObject.SetActive(true);
            itemData = data;
            // The previous icon asset is released before a new one loads, because cells are reused
            // as the list scrolls.
            CleanIcon();
            asset = new ImageAssetItem("ItemIcon/", data.ConfigData.f_IconName);
            asset.Load(new System.Action(() =>
            {
                Icon.mainTexture = asset.TexObject;
            }));
            Name.text = data.ConfigData.f_Name;
            Type.text = BagWndData_Def.GetStringOfLeftTime(data.MatureTimestamp, ref isUpdateDate);
            CheckedMark.gameObject.SetActive(data.IsSelect);
        }

        public void HideUI()
        {
            CleanIcon();
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            CleanIcon();
        }
        /// <summary>
        /// Releases the icon asset and clears the texture; it is called on show, hide and destroy.
        /// </summary>
        void CleanIcon()
        {
            if (asset != null)
            {
                asset.Destroy();
            }
            asset = null;
            Icon.mainTexture = null;
        }
    }
}
