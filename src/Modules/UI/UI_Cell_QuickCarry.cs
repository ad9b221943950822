/*
 * Shows one spirit in the quick carry list with its name, icon, stars and skill tags. It offers a
 * carry or a reset button depending on whether the spirit is currently leading. Both buttons pass
 * the spirit's single ID to the quick carry window, which performs the action. The icon asset is
 * released on each new Show and on destroy.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_QuickCarry : MonoBehaviour
    {
        [SerializeField] private UILabel lblName;
        [SerializeField] private UITexture txIcon;
        [SerializeField] private GameObject btnCarry;
        [SerializeField] private GameObject btnReset;
        [SerializeField] private UIGrid tagGrid;
        [SerializeField] private GameObject[] tagArray;
        [SerializeField] private GameObject[] starArray;
        private ImageAssetItem iconAsset;
        /// <summary>
        /// Only the single ID is kept, not the spirit data, and this ID is what both button
        /// handlers send.
        /// </summary>
        private string spiritID;
        private UI_SpiritQuickCarryWnd quickWnd;

        private void Awake()
        {
            UIEventListener.Get(btnCarry).onClick = OnClickBtnCarry;
            UIEventListener.Get(btnReset).onClick = OnClickBtnReset;
        }

        public void Show(ClientSpiritData spirit, UI_SpiritQuickCarryWnd wnd)
        {
            this.spiritID = spirit.SingleID;
            this.quickWnd = wnd;
            ClearIcon();
            lblName.text = spirit.SpiritName;
            SpiritCommonDef.SetSpiritNameColor(lblName, spirit.Quality);
            iconAsset = new ImageAssetItem("ItemIcon/", spirit.Config.f_SpiritResources);
            iconAsset.Load(()=>
            {
                txIcon.mainTexture = iconAsset.TexObject;
            });
            // A leading spirit offers reset instead of carry.
            if(spirit.CurrentState ==eSpiritState.Leading)
            {
                btnCarry.SetActive(false);
                btnReset.SetActive(true);
            }
            else
            {
                btnCarry.SetActive(true);
                btnReset.SetActive(false);
            }
            int starLevel = (int)spirit.StarLevel;
            for(int i =0;i<starArray.Length;i++)
            {
                // Equivalent to i < starLevel: star level 3 lights indices 0 to 2, and level 0
                // lights none.
                if(i<=starLevel-1)
                {
                    starArray[i].SetActive(true);
                }
                else
                {
                    starArray[i].SetActive(false);
                }
            }
            // Walks the skill types from Zoarium up to value 4; each type with a full skill lights
            // tagArray[value - 1], so value 4 uses index 3.
            for(eSpiritSkillType type = eSpiritSkillType.Zoarium;(int)type<=4;type++)
            {
                if(spirit.WhetherHasFullSkill(type))
                {
                    tagArray[(int)type - 1].SetActive(true);
                }
                else
                {
                    tagArray[(int)type - 1].SetActive(false);
                }
            }
            // Re-lays out the grid after the tags have changed.
            tagGrid.Reposition();
        }

        private void OnDestroy()
        {
            ClearIcon();
        }

        private void ClearIcon()
        {
            if(iconAsset!=null)
            {
                txIcon.mainTexture = null;
                iconAsset.Destroy();
                iconAsset = null;
            }
        }

        private void OnClickBtnCarry(GameObject go)
        {
            quickWnd.SpiritCarry(spiritID);
        }

        private void OnClickBtnReset(GameObject go)
        {
            quickWnd.SpiritReset(spiritID);
        }
    }
}
