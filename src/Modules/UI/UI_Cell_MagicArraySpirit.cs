/*
 * Shows one spirit that can be placed in the magic array: its icon, quality-coloured name, star
 * row, crit chance and time reduction. It also shows either a put button or an already-placed
 * marker. UpdateState reads placement from the ClientSpirit singleton and can be called again
 * after a change without redrawing the rest. Clicking put passes the spirit's single ID to the
 * magic array window.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_MagicArraySpirit : MonoBehaviour
    {
        [SerializeField] private UILabel lblName;
        [SerializeField] private GameObject[] starArray;
        [SerializeField] private UILabel lblCrit;
        [SerializeField] private UILabel lblStarTime;
        [SerializeField] private UITexture txIcon;
        [SerializeField] private GameObject btnPut;
        [SerializeField] private GameObject alreadyPutObj;
        private ImageAssetItem m_IconElem;
        private GameObject m_Obj;
        private Transform m_Trans;
        private ClientSpiritData spiritData;
        private UI_SpiritMagicArray magicArrayWnd;
        public GameObject cachedGameObject
        {
            get
            {
                if(m_Obj==null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }
        public Transform cachedTransform
        {
            get
            {
                if(m_Trans==null)
                {
                    m_Trans = transform;
                }
                return m_Trans;
            }
        }

        private void Start()
        {
            UIEventListener.Get(btnPut).onClick = OnClickBtnPut;
        }

        public void Show(ClientSpiritData data, UI_SpiritMagicArray wnd)
        {
            magicArrayWnd = wnd;
            spiritData = data;
            // The old icon asset is destroyed before the new one is loaded, so a reused cell
            // releases its previous texture.
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", data.Config.f_SpiritResources);
            m_IconElem.Load(() =>
            {
                txIcon.mainTexture = m_IconElem.TexObject;
            });
            lblName.text = data.SpiritName;
            SpiritCommonDef.SetSpiritNameColor(lblName, spiritData.Quality);
            // Stars below f_SpiritStar are lit: a 3-star spirit shows indices 0 to 2 and hides the
            // rest.
            for (int i =0,imax = starArray.Length;i<imax;i++)
            {
                if(i<spiritData.Config.f_SpiritStar)
                {
                    starArray[i].SetActive(true);
                }
                else
                {
                    starArray[i].SetActive(false);
                }
            }
            // Needs spiritData to be set above, since it looks the spirit up by its single ID.
            UpdateState();
            // The config crit value is divided by 100 before the percent sign is added, so 2500
            // shows as 25%.
            lblCrit.text = string.Format("{0}%",spiritData.Config.f_MagicCritChance/100);
            // The reduction value is divided by 60 for display, so 300 shows as 5.
            lblStarTime.text = string.Format(Localization.Get("-{0}分"), spiritData.Config.f_MagicReduceTimes / 60);
            cachedGameObject.SetActive(true);
        }

        public void UpdateState()
        {
            if(CSingleton<ClientSpirit>.Singleton.CheckSpiritPutMagicArray(spiritData.SingleID))
            {
                alreadyPutObj.SetActive(true);
                btnPut.SetActive(false);
            }
            else
            {
                alreadyPutObj.SetActive(false);
                btnPut.SetActive(true);
            }
        }

        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                txIcon.mainTexture = null;
            }
        }

        /// <summary>
        /// Clears the icon and the references; UpdateState and the put click need Show to run again
        /// before they can be used.
        /// </summary>
        public void Hide()
        {
            ClearTxIcon();
            spiritData = null;
            magicArrayWnd = null;
            cachedGameObject.SetActive(false);
        }

        private void OnClickBtnPut(GameObject go)
        {
            magicArrayWnd.OnChangeSpirit(spiritData.SingleID);
        }
    }
}
