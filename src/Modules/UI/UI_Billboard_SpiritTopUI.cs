/*
 * Shows a spirit's name above it, coloured by quality, with a tag that appears for wild spirits;
 * SetTopUIShow and Hide toggle the whole billboard.
 */
using ClientData;
using UnityEngine;
using Common;

namespace Modules.UI
{
    public class UI_Billboard_SpiritTopUI : MonoBehaviour
    {
        [SerializeField] private UILabel lbl_Name;
        [SerializeField] private Transform effectRoot;
        [SerializeField] private UISprite spTag; 

        /// <summary>
        /// Released in OnDestroy when set.
        /// </summary>
        EffectAssetItem catchAsset = null;

        void OnDestroy()
        {
            if (null != catchAsset)
            {
                catchAsset.Destroy();
                catchAsset = null;
            }
        }

        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = this.gameObject;
                }
                return m_Obj;
            }
        }

        private UIFollow3DPosition followPos;
        public UIFollow3DPosition FollowPos
        {
            get
            {
                if (followPos == null)
                {
                    followPos = cachedGameObject.GetComponent<UIFollow3DPosition>();
                    followPos.isAutoScale = true;
                }
                return followPos;
            }
        }

        /// <summary>
        /// quality is cast directly to eSpiritQuality to pick the name colour. isWild sets the
        /// tag's visibility on every call, so reusing the billboard for a non-wild spirit hides the
        /// tag again.
        /// </summary>
        public void Show(string name, byte quality, bool isWild = false)
        {
            FollowPos.QuickUpdate();
            SpiritCommonDef.SetSpiritNameColor(lbl_Name, (eSpiritQuality)quality);
            lbl_Name.text = name;
            cachedGameObject.SetActive(true);
            spTag.cachedGameObject.SetActive(isWild);
        }

        public void SetTopUIShow(bool isShow)
        {
            cachedGameObject.SetActive(isShow);
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }       
    }
}
