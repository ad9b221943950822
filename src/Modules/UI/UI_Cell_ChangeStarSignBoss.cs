/*
 * Cell for one star-sign boss inside UI_ChangeStarSignWnd. Show binds the cell to a data record
 * and the owning window, loads the icon asynchronously and sets the lock overlay from IsOpen.
 * Selection state lives in the window: CheckChooseState asks IsChooseBossID and flips the
 * highlight to match. Clicking an open cell asks the window to ChangeBoss.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_ChangeStarSignBoss : MonoBehaviour
    {
        [SerializeField]
        UITexture txIcon;

        [SerializeField]
        UILabel lblName;

        [SerializeField]
        GameObject chooseObj;

        [SerializeField]
        GameObject lockObj;

        Common.ImageAssetItem iconAsset;

        uint bossID;
        bool isOpen;

        UI_ChangeStarSignWnd wnd;

        void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnClickChoose;
        }

        public void Show(ClientData.ClientStarSignData data, UI_ChangeStarSignWnd changeWnd)
        {
            this.gameObject.SetActive(true);
            this.wnd = changeWnd;
            this.bossID = data.ID;
            this.isOpen = data.IsOpen;
            // The icon name is built from the boss ID, so ID 3 loads "StarSign_S_3" from
            // StarSignImage/. The texture is assigned only when the load callback fires.
            iconAsset = new Common.ImageAssetItem("StarSignImage/", string.Format("StarSign_S_{0}", data.ID.ToString()));
            iconAsset.Load(() =>
            {
                txIcon.mainTexture = iconAsset.TexObject;
            });
            lblName.text = data.Config.f_StarSignName;
            lockObj.SetActive(!isOpen);
            CheckChooseState(); 
        }

        public void CheckChooseState()
        {
            if (this.wnd != null)
            {
                // SetActive is called only when the highlight differs from the window's selection.
                if (chooseObj.activeSelf && !this.wnd.IsChooseBossID(this.bossID))
                {
                    chooseObj.SetActive(false);
                }
                else if (!chooseObj.activeSelf && this.wnd.IsChooseBossID(this.bossID))
                {
                    chooseObj.SetActive(true);
                }
            }
        }
        public void Hide()
        {
            if (iconAsset != null)
            {
                // The texture is cleared before the asset is destroyed, so the UITexture does not
                // keep it.
                txIcon.mainTexture = null;

                iconAsset.Destroy();
                iconAsset = null;
            }
        }

        void OnClickChoose(GameObject go)
        {
            // Locked cells ignore clicks.
            if (this.isOpen)
            {
                this.wnd.ChangeBoss(this.bossID);
            }
        }
    }
}
