using UnityEngine;
using ClientData;
using Common;

namespace Modules.UI
{
    /// <summary>
    /// One spirit in the cultivate window's list: its icon, level and quality-coloured name, a mark
    /// when it leads, and a frame when it is the one picked. Clicking it picks it in the window.
    /// </summary>
    public class UI_Cell_CultivateFeed : MonoBehaviour
    {
        [SerializeField]
        private UITexture txIcon;
        [SerializeField]
        private UILabel lblLevel;
        [SerializeField]
        private UILabel lblName;
        [SerializeField]
        private GameObject objSelected;
        [SerializeField]
        private GameObject objLeading;

        private ClientSpiritData spiritData;
        private UI_SpiritCultivateWnd cultivateWnd;
        private ImageAssetItem m_IconElem;

        void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
        }

        public void ShowUI(ClientSpiritData spirit, UI_SpiritCultivateWnd wnd)
        {
            spiritData = spirit;
            cultivateWnd = wnd;
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", spirit.Config.f_SpiritResources);
            m_IconElem.Load(() =>
            {
                txIcon.mainTexture = m_IconElem.TexObject;
            });
            lblLevel.text = string.Format("Lv.{0}", spirit.CurrentLevel);
            lblName.text = spirit.SpiritName;
            SpiritCommonDef.SetSpiritNameColor(lblName, spirit.Quality);
            SetState();
            SetSelected(wnd.SelectedSpirit);
            gameObject.SetActive(true);
        }

        public void HideUI()
        {
            ClearTxIcon();
            spiritData = null;
            cultivateWnd = null;
            gameObject.SetActive(false);
        }

        public void SetSelected(ClientSpiritData spirit)
        {
            objSelected.SetActive(spiritData != null && spiritData == spirit);
        }

        public void SetState()
        {
            objLeading.SetActive(spiritData != null && spiritData.CurrentState == eSpiritState.Leading);
        }

        public void UpdateSpiritName(string singleID)
        {
            if (spiritData != null && spiritData.SingleID == singleID)
            {
                lblName.text = spiritData.SpiritName;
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

        private void OnClickSelf(GameObject go)
        {
            if (cultivateWnd != null)
            {
                cultivateWnd.SelectSpirit(spiritData);
            }
        }
    }
}
