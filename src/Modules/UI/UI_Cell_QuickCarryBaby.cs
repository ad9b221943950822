/*
 * One row of the quick-carry baby list. It shows a baby's coloured name and stage icon and enables
 * the single control that fits the baby's current carrier. Carry and release requests go through
 * ClientBaby. Show may be called again on the same cell, since the icon asset is released before
 * each reload and on destroy.
 */
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
    public class UI_Cell_QuickCarryBaby : MonoBehaviour
    {
        [SerializeField] UILabel lblName;
        [SerializeField] UITexture txIcon;
        [SerializeField] GameObject btnCarry;
        [SerializeField] GameObject btnReset;
        [SerializeField] GameObject hintCoupleCarry;

        ImageAssetItem iconAsset;
        uint m_babyId;
        UI_BabyQuickCarryWnd m_wnd;

        void Awake()
        {
            // Handlers are bound once and read m_babyId at click time, so they act on the baby
            // from the latest Show.
            UIEventListener.Get(btnCarry).onClick = OnClickBtnCarry;
            UIEventListener.Get(btnReset).onClick = OnClickBtnReset;
        }

        public void Show(BabyInfo baby,UI_BabyQuickCarryWnd wnd)
        {
            ClearIcon();
            m_wnd = wnd;
            m_babyId = baby.m_nID;
            // NGUI colour markup: one colour for male babies, the other for every other sex value.
            string color = baby.EnumSex == BabyInfo.Sex.Male ? "[3ba5ff]{0}[-]" : "[ff458b]{0}[-]" ;
            var nametxt= string.Format(color,baby.m_strName);
            lblName.text = nametxt;

            string texName = string.Format("baby_{0}_{1}", baby.m_nStage, baby.m_nSex);
            this.iconAsset = new ImageAssetItem("baby/icon", texName, true);
            // The texture is only assigned once the load callback runs.
            this.iconAsset.Load(delegate
            {
                this.txIcon.mainTexture = this.iconAsset.TexObject;
            });

            // All three controls are hidden first so that exactly one is re-enabled below.
            hintCoupleCarry.SetActive(false);
            btnCarry.SetActive(false);
            btnReset.SetActive(false);
            if (baby.CarriedBySelf)
            {
                btnReset.SetActive(true);
            }
            else if (baby.m_nCarrierID!=0 && (baby.m_nCarrierID != CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID))
            {
                // A non-zero carrier ID that is not the local player's role means someone else
                // carries the baby, so only the hint shows.
                hintCoupleCarry.SetActive(true);
            }
            else
            {
                // Reached when the carrier ID is zero, or equals the local role ID while
                // CarriedBySelf is false.
                btnCarry.SetActive(true);
            }

        }

        private void OnDestroy()
        {
            ClearIcon();
        }

        private void ClearIcon()
        {
            // The null check lets ClearIcon run on a fresh cell, or twice in a row, without error.
            if (this.iconAsset != null)
            {
                this.txIcon.mainTexture = null;
                this.iconAsset.Destroy();
                this.iconAsset = null;
            }
        }

        private void OnClickBtnCarry(GameObject go)
        {
            // true requests carrying; the reset button sends false for the same baby.
            ClientBaby.Singleton.Carry(m_babyId, true);
        }

        private void OnClickBtnReset(GameObject go)
        {
            ClientBaby.Singleton.Carry(m_babyId, false);
        }
    }
}
