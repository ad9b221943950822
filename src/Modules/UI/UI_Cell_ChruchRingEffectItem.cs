/*
 * Drives one cell in the ring-effect grid of the church ring window. Show binds a RingEffect and
 * the owning UI_ChurchRingWnd, loads the icon, and sets the buttons, grey tint and background from
 * the effect's isOpen and isUse flags. Clicks on the cell, the use button and the set-down button
 * all change the window's currentEffectItem, and the use and set-down buttons also send an equip
 * request through the ClientCouple singleton. HideUI deactivates the cell and drops its icon and
 * window reference, so Show must run again before the click handlers are used.
 */
using ClientData;
using Config;
using Module;
using UIAnimation;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    /// <summary>
    /// 情侣戒指
    /// </summary>
    public class UI_Cell_ChruchRingEffectItem : MonoBehaviour
    {
        #region drag var
        [SerializeField]
        private GameObject m_BtnUse;
        [SerializeField]
        private UITexture m_TxIcon;

        [SerializeField]
        private UILabel m_LabelName;

        [SerializeField]
        private UITextureEx bg;

        [SerializeField]
        private GameObject m_BtnGroup;
        [SerializeField]
        private UILabel m_LabelHint;
        [SerializeField]
        private GameObject m_BtnHint;

        [SerializeField]
        private GameObject m_BtnSetDown;
        #endregion drag var end

        /// <summary>
        /// Icon loader for the bound effect; it is held so the next Show or CleanData can destroy
        /// it.
        /// </summary>
        private Common.ImageAssetItem m_IconElem;

        /// <summary>
        /// Bound by Show and kept after HideUI, so RefreshBG and the row's lookup by effect ID
        /// still see it on a hidden cell.
        /// </summary>
        public RingEffect effect;
        private UI_ChurchRingWnd m_ringWnd;

        /// <summary>
        /// Chooses between the two backgrounds in RefreshBG. Show sets it for the effect in use and
        /// ClickSelf sets it; it is cleared when another cell takes the selection.
        /// </summary>
        public bool isSelected = false;

        #region default region

        void Awake()
        {
            UIEventListener.Get(m_BtnUse).onClick = ClickUseBtn;
            UIEventListener.Get(m_BtnHint).onClick = ClickHintBtn;
            // A click on the cell's own object is what selects it; each button has its own
            // listener.
            UIEventListener.Get(cachedGameObject).onClick = ClickSelf;
            UIEventListener.Get(m_BtnSetDown).onClick = ClickSetDown;
        }

        private GameObject        m_Obj;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        #endregion

        public void Show(RingEffect effect, UI_ChurchRingWnd ringWnd)
        {
            this.effect=effect;
            this.m_ringWnd = ringWnd;
            // An effect in use makes itself both the used and the current item of the window and
            // starts selected; an effect not in use leaves isSelected as it was.
            if (effect.isUse == true)
            {
                m_ringWnd.usedEffectItem = this;
                m_ringWnd.currentEffectItem = this;
                isSelected = true;
            }
            cachedGameObject.SetActive(true);
            m_LabelName.text = effect.data.f_EffectName;
            // An icon from an earlier Show is destroyed before the new one loads; CleanData
            // destroys the current icon and clears its texture.
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
            }
            var iconElem = new Common.ImageAssetItem("RingIcon/", effect.data.f_EffectIcon);
            m_IconElem = iconElem;
            iconElem.Load(() => { m_TxIcon.mainTexture = iconElem.TexObject;});
            // Open state is applied before used state, and RefreshBG runs last so the background
            // matches isSelected as just set.
            RefeshIsOpenUI();
            RefeshIsUsedUI();       
            RefreshBG();
        }

        public void RefeshIsUsedUI()
        {
            // Set-down is hidden first so a locked effect never shows it; the use button is only
            // toggled while the effect is open.
            m_BtnSetDown.SetActive(false);
            if (effect.isOpen == true)
            {
                if (effect.isUse == true)
                {
                    m_BtnSetDown.SetActive(true);
                    m_BtnUse.SetActive(false);
                }
                else
                {
                    m_BtnSetDown.SetActive(false);
                    m_BtnUse.SetActive(true);
                }
               
            }
        }

        public void RefeshIsOpenUI()
        {
            if (effect.isOpen == true)
            {
                m_BtnGroup.SetActive(true);                             //按钮
                m_BtnHint.SetActive(false);                             //文字提示
                m_TxIcon.color = Color.white;
               
            }
            else
            {              
                m_BtnHint.SetActive(true);                             //文字提示
                m_BtnGroup.SetActive(false);                           //按钮
                m_TxIcon.color = Color.gray;                           //icon置灰，暗淡
            }
        }

        public void HideUI()
        {
            cachedGameObject.gameObject.SetActive(false);
            CleanData();
        }

        private void CleanData()
        {
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
            // Only the icon and the window reference are released; the bound effect stays.
            m_ringWnd = null;

        }

        public void ShowUI(UI_Cell_ChruchRingItem rings, UI_ChurchRingWnd churchRingWnd)
        {

        }

        private void ClickUseBtn(GameObject go)
        {
            // The previously current cell is only deselected and redrawn here. This cell's own
            // isSelected and background are not changed, and the request carries the effect ID.
            if (null != m_ringWnd.currentEffectItem)
            {
                m_ringWnd.currentEffectItem.isSelected = false;
                m_ringWnd.currentEffectItem.RefreshBG();


            }
            m_ringWnd.currentEffectItem = this;

            CSingleton<ClientData.ClientCouple>.Singleton.SendMsgRingEquipEffect(effect.data.f_EffectID);

        }


        private void ClickSetDown(GameObject go)
        {
            // The cell becomes current even when its effect is not in use, but the unequip
            // request, sent with ID 0, goes out only for an effect in use.
            m_ringWnd.currentEffectItem = this;
            if (effect.isUse == true)
            {
                CSingleton<ClientData.ClientCouple>.Singleton.SendMsgRingEquipEffect(0);
            }
        }
               

        private void ClickHintBtn(GameObject go)
        {

            // The box shows the activation threshold from config next to the player's and the
            // partner's current ring star totals from the couple ring manager.
            UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("伴侣双方的戒指星级总和>={0}，自动激活\n自己的戒指星级总和={1}\n伴侣的戒指星级总和={2}"),
               effect.data.f_RequirementsForActivation, CSingleton<ClientData.ClientCouple>.Singleton.ringManager.mineRingStar,CSingleton<ClientData.ClientCouple>.Singleton.ringManager.coupleRingStar));


        }

        private void ClickSelf(GameObject obj)
        {
            // Same hand-over as the use button, but this cell also marks itself selected, redraws,
            // and asks the window to preview its effect.
            if (null != m_ringWnd.currentEffectItem)
            {
                m_ringWnd.currentEffectItem.isSelected = false;
                m_ringWnd.currentEffectItem.RefreshBG();
            }
           
            m_ringWnd.currentEffectItem = this;
            isSelected = true;
            RefreshBG();
            m_ringWnd.ShowRingEffectPreview(this);

        }

        public void RefreshBG()
        {
            // With no effect bound yet the background is left alone; otherwise entry 2 of the item
            // background names marks selection and entry 0 the normal state.
            if (null != effect)
            {
                if (isSelected)
                {
                    bg.SetMainTexture("CommonTex", 
                        BagWndData_Def.SpriteName_ItemBG[2], true, false, false);

                }
                else
                {
                    bg.SetMainTexture("CommonTex", 
                        BagWndData_Def.SpriteName_ItemBG[0], true, false, false);
                }
            }
        }
    }
}
