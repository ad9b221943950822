/*
 * Drives one cell in the ring grid of the church ring window. Show binds a Ring and the
 * UI_ChurchRingWnd, loads the icon, toggles the special-effect marker, then refreshes the star
 * row, buttons and background from isOpen, isUse and the ring's star level. Selection is shared
 * through the window's currentItem, so clicking one cell redraws the previously current one as
 * unselected. The use and set-down buttons send ring equip requests through the ClientCouple
 * singleton, and the level-up button hands the current and next config rows to the star-up window.
 */
using System;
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
    public class UI_Cell_ChruchRingItem : MonoBehaviour
    {
        #region drag var

        [SerializeField]
        public GameObject m_BtnUse;
        [SerializeField]
        public GameObject m_BtnSetDown;
        [SerializeField]
        private GameObject m_BtnLStar;

        [SerializeField]
        private UITexture m_TxIcon;

        [SerializeField]
        private UILabel m_LabelName;

        [SerializeField]
        public UITextureEx bg;

        [SerializeField]
        private GameObject m_StarGroud;

        [SerializeField]
        private GameObject m_BtnGroup;
        [SerializeField]
        private UILabel m_LabelHint;

        [SerializeField]
        private GameObject m_StartUsing;

        [SerializeField]
        private GameObject m_SpecialEffect;
        [SerializeField]
        private GameObject m_BtnHint;
     
        /// <summary>
        /// Picks the background in RefreshBG. Show sets it for the ring in use and ClickSelf sets
        /// it; it is cleared when another cell becomes current.
        /// </summary>
        public bool isSelected;

        #endregion drag var end

        private Common.ImageAssetItem m_IconElem;

        /// <summary>
        /// Kept after HideUI, so RefreshBG still redraws a hidden cell.
        /// </summary>
        public Ring ring;
        private UI_ChurchRingWnd m_ringWnd;

        #region default region

        void Awake()
        {
            UIEventListener.Get(m_BtnLStar).onClick = ClickLstarBtn;
            UIEventListener.Get(m_BtnUse).onClick = ClickUseBtn;
            UIEventListener.Get(m_BtnHint).onClick = ClickHintBtn;
            UIEventListener.Get(cachedGameObject).onClick = ClickSelf;
            UIEventListener.Get(m_BtnSetDown).onClick = ClickSetDownBtn;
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

        public void Show(Ring ring, UI_ChurchRingWnd ringWnd)
        {
            this.ring=ring;
            this.m_ringWnd = ringWnd;

            // The ring in use registers as the window's used and current item and starts selected;
            // other rings keep their previous isSelected.
            if (ring.isUse == true)
            {
                m_ringWnd.usedItem = this;
                m_ringWnd.currentItem = this;
                isSelected = true;
            }

            cachedGameObject.SetActive(true);
            m_LabelName.text = ring.data.f_RingName;
            // Any icon from an earlier show is released before the new one loads; CleanData releases the current one.
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
            }
            var iconElem = new Common.ImageAssetItem("RingIcon/", ring.data.f_RingIcon);
            m_IconElem = iconElem;
            iconElem.Load(() => { m_TxIcon.mainTexture = iconElem.TexObject; });

            //特殊效果
            if (ring.data.f_SpecialEffect == 1)
            {
                m_SpecialEffect.SetActive(true);
            }
            else
            {
                m_SpecialEffect.SetActive(false);
            }

            // The star row and button group are set before the use/set-down pair, and the
            // background last.
            RefeshIsOpenUI();
            RefeshIsUsedUI();
          
            RefreshBG();
        }

        public void RefeshIsUsedUI()
        {
            // A locked ring leaves both buttons untouched; RefeshIsOpenUI hides the button group
            // for it instead.
            if (ring.isOpen == true)
            {
                if (ring.isUse == true)
                {
                    m_BtnSetDown.SetActive(true);   //卸载按钮
                    m_BtnUse.SetActive(false);
                }
                else
                {
                    m_BtnUse.SetActive(true);      //使用按钮
                    m_BtnSetDown.SetActive(false);
                }
            }
        }

        public void RefeshIsOpenUI()
        {

            // Each child of the star group is one star slot, and the first f_RingStar of them are
            // shown. For example, with 5 slots and a 3-star ring, slots 0 to 2 are on and slots 3
            // and 4 are off.
            int starCount = m_StarGroud.transform.childCount;

            if (ring.isOpen == true)
            {              
                m_TxIcon.color = Color.white;
                //升星按钮
                if (ring.data.f_RingStar == ring.maxStar)               //当前戒指等级和最大等级一样，升级按钮不亮
                {
                    m_BtnLStar.SetActive(false);
                }
                else
                {
                    m_BtnLStar.SetActive(true);
                }

                for (int i = 0; i < starCount; ++i)                   //设置星星
                {
                    if (i < ring.data.f_RingStar)
                    {
                        m_StarGroud.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        m_StarGroud.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                m_BtnGroup.SetActive(true);                             //按钮
                m_BtnHint.SetActive(false);                             //文字提示
            }
            else
            {
                m_TxIcon.color = Color.gray;                          //icon置灰，暗淡
                for (int i = 0; i < starCount; ++i)                   //隐藏星星
                {
                    m_StarGroud.transform.GetChild(i).gameObject.SetActive(false);
                }
                m_BtnHint.SetActive(true);                             //文字提示
                m_BtnGroup.SetActive(false);                           //按钮
                
            }
            // The grid is repositioned after the visibility changes so the shown stars are laid
            // out again.
            m_StarGroud.GetComponent<UIGrid>().Reposition();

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
            // As in the effect cell, only the icon and the window reference are released, not the
            // ring.
            m_ringWnd = null;

        }
       
        /// <summary>
        /// 点击升级按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickLstarBtn(GameObject go)
        {
            // The star-up window reads both rows from static fields, so they are set before it
            // opens. The next row is looked up by f_IndexID plus one, narrowed to UInt16.
            UI_RingLStarsWnd.currentRing = ring.data;
            
            UI_RingLStarsWnd.nextRing =Config_t_marry_ring.Singleton.GetConfig((UInt16)(ring.data.f_IndexID + 1));
            UIManager.ShowUISync(UIFlag.ui_church, UIFlag.ui_ring_star, UIFlag.ui_church_ring,true,null,UIFlag.none);
        }

        /// <summary>
        /// 点击卸下按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickSetDownBtn(GameObject go)
        {
            // Unequip is sent with index 0 and only while this ring is in use; the current item is
            // not changed here.
            if (ring.isUse)
            {
                CSingleton<ClientCouple>.Singleton.SendMsgRingEquip(0);
            }
        }

        

        /// <summary>
        /// 点击使用按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickUseBtn(GameObject go)
        {
            // Deselects the previously current cell but not this one, then requests equipping this
            // ring by its f_IndexID.
            if (null != m_ringWnd.currentItem)
            {
                m_ringWnd.currentItem.isSelected = false;
                m_ringWnd.currentItem.RefreshBG();
            }
            

            m_ringWnd.currentItem = this;
            
            CSingleton<ClientData.ClientCouple>.Singleton.SendMsgRingEquip(ring.data.f_IndexID);
           
        }

        /// <summary>
        /// 提示按钮
        /// </summary>
        /// <param name="go"></param>
        private void ClickHintBtn(GameObject go)
        {

            // Finds the first config ring whose activation requirement equals this ring's
            // f_IndexID and shows that ring's name and star count. If none matches, a localized
            // unknown-error box is shown instead.
            foreach (Item_t_marry_ring item in Config_t_marry_ring.Singleton.Array)
            {
                if (item.f_RequirementsForActivation == ring.data.f_IndexID)
                {
                    UIMessageMgr.ShowMessageBoxOnlyOK(string.Format(Localization.Get("前一个戒指:{0}，升到{1}星后，自动激活"), item.f_RingName, item.f_RingStar)); 
                    return;
                }
            }          

                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("未知错误")); 
          
        }

        private void ClickSelf(GameObject obj)
        {
            // Moves the selection to this cell, redraws both backgrounds, and asks the window to
            // preview this ring.
            if (null != m_ringWnd.currentItem)
            {
                m_ringWnd.currentItem.isSelected = false;
                m_ringWnd.currentItem.RefreshBG();
            }
           
            m_ringWnd.currentItem = this;
            isSelected = true;
            RefreshBG();
            m_ringWnd.ShowRingPreview(this);

        }
        
        public void RefreshBG()
        {
            // With no ring bound the background is left alone; otherwise entry 2 of the item
            // background names marks selection and entry 0 the normal state.
            if (null != ring)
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
