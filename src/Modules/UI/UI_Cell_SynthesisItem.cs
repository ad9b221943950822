/*
 * A list cell for one crafting formula, used by either the synthesis window or the magic shop
 * window. Whichever ShowUI overload is called stores its window; that window supplies babyInfo for
 * the lock check and CurrentChooseFormula for the highlight, and receives clicks. The private
 * ShowUI fills in the product's name, count badge, light tag, mature days and icon, then sets the
 * lock or can-compose state. HideUI clears both window references and the formula, which makes
 * SetStyle and CheckedIsCanCompose return early on hidden cells.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Modules;

namespace Modules.UI
{
    public class UI_Cell_SynthesisItem : MonoBehaviour
    {

        [SerializeField]
        UITexture m_TxIcon;
        [SerializeField]
        UILabel m_LabelName;
        [SerializeField]
        UILabel m_LabelMature;
        [SerializeField]
        UILabel m_LabelStylish;
        [SerializeField]
        UILabel m_LabelCount;
        [SerializeField]
        UISprite m_SpriteBG;
        [SerializeField]
        UISprite m_SpriteStylishBG;
        [SerializeField]
        GameObject m_BtnTip;

        [SerializeField]
        GameObject lightTagObj;

        [SerializeField]
        UISprite m_SpriteSelect;
        [SerializeField]
        GameObject m_StateRoot;
        [SerializeField]
        UISprite m_SpriteLock;
        [SerializeField]
        UILabel m_LabelLockTip;
        [SerializeField]
        UISprite m_SpriteSynthesis;
        [SerializeField]
        UILabel m_LabelCanCompose;


        GameObject m_Obj;
        ClientFormulaData m_FormulaData;
        /// <summary>
        /// 缓存GameObject
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        ImageAssetItem m_IconElem;
        /// <summary>
        /// When both window fields are set, every ternary and OnClickItem prefer synthesisWnd;
        /// HideUI resets both.
        /// </summary>
        UI_MagicShopWnd magicShopWnd;
        UI_SynthesisWnd synthesisWnd;
        public ClientFormulaData FormulaData
        {
            get { return m_FormulaData; }
        }

        void Awake()
        {
            // The tip button has its own handler, separate from the tap on the whole cell.
            UIEventListener.Get(m_BtnTip).onClick = OnClickBtnTip;
            UIEventListener.Get(this.gameObject).onClick = OnClickItem;
        }



        /// <summary>
        /// 显示UI
        /// </summary>
        public void ShowUI(ClientFormulaData data, UI_SynthesisWnd wnd)
        {
            synthesisWnd = wnd;
            ShowUI(data);
        }

        public void ShowUI(ClientFormulaData data, UI_MagicShopWnd wnd)
        {
            magicShopWnd = wnd;
            ShowUI(data);
        }

        void ShowUI(ClientFormulaData data)
        {
		    if(data.SynthesisItem != null)
            {
				if (data.SynthesisItem.IsEquip())
				{
					// Equipment products get a different tips sprite from other items.
					m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
				}
				else
				{
					m_BtnTip.GetComponent<UISprite>().spriteName = "new/btn_tips";
				}
            }
            m_FormulaData = data;
            m_LabelName.text = m_FormulaData.SynthesisItem.ConfigData.f_Name;
            // The count badge appears only for multi-unit products, for example "x3" when Count is
            // 3; a single unit shows no badge.
            if (m_FormulaData.SynthesisItem.Count > 1)
            {
                m_SpriteStylishBG.cachedGameObject.SetActive(false);
                m_LabelCount.cachedGameObject.SetActive(true);
                m_LabelCount.text = "x" + m_FormulaData.SynthesisItem.Count.ToString();               
            }
            else
            {
                m_LabelCount.cachedGameObject.SetActive(false);
                m_SpriteStylishBG.cachedGameObject.SetActive(false);
            }
            // Any nonzero f_LightEffect shows the light tag.
            if(m_FormulaData.SynthesisItem.ConfigData.f_LightEffect != 0)
            {
                lightTagObj.SetActive(true);
            }
            else
            {
                lightTagObj.SetActive(false);
            }
            m_LabelMature.text = CommonFunc.GetMatureDaysStr(m_FormulaData.SynthesisItem.MatureTimestamp);
            SetStyle();
            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_FormulaData.SynthesisItem.ConfigData));
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
            var babyInfo = synthesisWnd != null ? synthesisWnd.babyInfo : magicShopWnd.babyInfo;
            // Locked state comes from the formula and the owning window's babyInfo.
            if (data.isLocked(babyInfo))
            {
                // Locked recipes show a gray icon, the unlock tip and the lock sprite, and hide
                // the synthesis sprite and can-compose label.
                m_TxIcon.color = Color.gray;
                m_LabelLockTip.cachedGameObject.SetActive(true);
                m_LabelLockTip.text = data.unlockTip;
                m_SpriteLock.cachedGameObject.SetActive(true);
                m_SpriteSynthesis.cachedGameObject.SetActive(false);
                m_LabelCanCompose.cachedGameObject.SetActive(false);
            }
            else
            {
                m_TxIcon.color = Color.white;
                // When unlocked, CheckedIsCanCompose decides the synthesis sprite, the can-compose
                // label and the lock sprite.
                CheckedIsCanCompose();
                m_LabelLockTip.cachedGameObject.SetActive(false);
            }
            this.cachedGameObject.SetActive(true);
            // A formula marked CanSynthesis always hides the lock tip, even when the locked branch
            // above showed it.
            if (data.CanSynthesis)
            {
                m_LabelLockTip.cachedGameObject.SetActive(false);
            }
        }

        public void CheckedIsCanCompose()
        {
            if (m_FormulaData == null) return;
            List<FormulaNeedData> needData = m_FormulaData.ListNeed;
            bool isCanCompose = true;
            // Composable only when every required count is within the unequipped owned count; the
            // first shortfall stops the loop, for example needing 3 of an item while owning 2
            // unequipped.
            for(int i = 0, max = needData.Count; i < max; ++i)
            {
                if(needData[i].NeedCount > CSingleton<ClientItem>.Singleton.GetUnEquipedItemAllCount(needData[i].NeedID))
                {
                    isCanCompose = false;
                    break;
                }
            }
            var babyInfo = synthesisWnd != null ? synthesisWnd.babyInfo : magicShopWnd.babyInfo;
            // Needs both enough materials and an unlocked formula; on failure all three indicators
            // are hidden, including the lock sprite.
            if (isCanCompose && !m_FormulaData.isLocked(babyInfo))
            {
                m_SpriteSynthesis.cachedGameObject.SetActive(true);
                m_LabelCanCompose.cachedGameObject.SetActive(true);
                m_SpriteLock.cachedGameObject.SetActive(false);
                return;
            }
            m_LabelCanCompose.cachedGameObject.SetActive(false);
            m_SpriteLock.cachedGameObject.SetActive(false);
            m_SpriteSynthesis.cachedGameObject.SetActive(false);
        }

        public void HideUI()
        {
            this.cachedGameObject.SetActive(false);
            // Clearing both windows matters because the cell may next be shown by the other
            // window's overload.
            synthesisWnd = null;
            magicShopWnd = null;
            m_FormulaData = null;
            ClearTxIcon();
        }
        /// <summary>
        /// 置空界面
        /// </summary>
        void OnDestroy()
        {
            ClearTxIcon();
        }
        /// <summary>
        /// 清除资源
        /// </summary>
        private void ClearTxIcon()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        public void SetStyle()
        {
            if (m_FormulaData == null)
            {
                return;
            }
            // Highlighted when the window's current choice equals this formula by Equals.
            bool isSel = (synthesisWnd != null? synthesisWnd.CurrentChooseFormula : magicShopWnd.CurrentChooseFormula).Equals(m_FormulaData);
            m_SpriteSelect.cachedGameObject.SetActive(isSel);
        }
        void OnClickBtnTip(GameObject go)
        {
            // Opens the item info UI for the crafted product, with the synthesis UI passed as the
            // second flag.
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_synthesis, FormulaData.SynthesisItem);
        }

        void OnClickItem(GameObject go)
        {
            if (synthesisWnd != null)
            {
                synthesisWnd.OnChooseFormulaItem(m_FormulaData);
            }
            else
            {
                magicShopWnd.OnChooseFormulaItem(m_FormulaData);
            }
        }
    }

}
