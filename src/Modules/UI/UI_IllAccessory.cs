/*
 * Shows the accessory pages of the illustrated handbook as one scrollable grid of entries for the
 * selected HandBookType, with eight category buttons to switch type. On awake it loads the
 * background texture and particle effect and wires the buttons. Each show and each category click
 * runs ShowCurrentTypeItem, which fetches that type's configs, hides every pooled row and refills
 * the first rows. Rows are UI_IllAccessory_Item clones kept in itemPrefabList. The pool only
 * grows, and OnDestroy frees it together with the background assets.
 */
using ClientData;
using Common;
using UnityEngine;
using GUIModuleDefine;
using System;
using System.Collections.Generic;
using UnityGMClient;
using DataTable;
using UnityGMClient.Network.Proto;

namespace Modules.UI
{
    public class UI_IllAccessory : UIWndBase
    { 
        #region  Inspector
        [SerializeField] GameObject BtnBack;
		[SerializeField] UITexture bgTexture;
        //道具预设
        [SerializeField] UI_IllAccessory_Item ItemPrefab;
        [SerializeField] UIGrid grid;
        [SerializeField] UIScrollView scrollView;
        //face
        [SerializeField] GameObject BtnFace;
        //颈部
        [SerializeField] GameObject BtnNeck;
        //shouder
        [SerializeField] GameObject BtnShouder;
        //手部
        [SerializeField] GameObject BtnHand;
        //ring
        [SerializeField] GameObject BtnRing;
        //腿部
        [SerializeField] GameObject BtnLeg;
        //头顶
        [SerializeField] GameObject BtnHead;
        //尾巴
        [SerializeField] GameObject BtnTail;

        #endregion
        ImageAssetItem bgAsset;
        /// <summary>
        /// Pool of row clones created so far. Its size is the largest entry count any shown type
        /// has needed, and rows beyond the current type's count stay hidden.
        /// </summary>
        List<UI_IllAccessory_Item> itemPrefabList = new List<UI_IllAccessory_Item>();
        List<Item_t_Illustratedhandbook> handBookList;
        /// <summary>
        /// Category last shown. It starts at Hand and persists across hide and show, because
        /// OnShowWnd does not reset it.
        /// </summary>
        HandBookType type = HandBookType.Hand;
        EffectAssetItem bgEffect;
        Transform bgEffectTrans;
		/// <summary>
		/// Window flag received through ExData. It is kept until a later show supplies a non-null
		/// ExData, and OnBackClick uses it to choose where to return.
		/// </summary>
		UIFlag _preFlag;


        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_illaccessory;
        }

        #region Unity
        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            // The null checks load each asset once per window instance; the callbacks assign the
            // results whenever loading completes.
            if (bgAsset == null)
            {
                bgAsset = new ImageAssetItem("UI_BG/", "HandBook_C");
                bgAsset.Load(delegate
                {
                    bgTexture.mainTexture = bgAsset.TexObject;
                });
            }
            if (bgEffect == null)
            {
                bgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_BlindBox, "uifx_xinwumima_001");
                bgEffect.Load(delegate
                {
                    // The effect clone is parented under the background texture and reset to
                    // identity, so it sits at the texture's origin at its prefab scale;
                    // UIParticlesEffectAutoSort is then added to it.
                    GameObject effect = GameObject.Instantiate(bgEffect.Prefab) as GameObject;
                    effect.transform.parent = bgTexture.transform;
                    bgEffectTrans = effect.transform;
                    bgEffectTrans.localPosition = Vector3.zero;
                    bgEffectTrans.localRotation = Quaternion.identity;
                    bgEffectTrans.localScale = Vector3.one;
                    effect.AddComponent<UIParticlesEffectAutoSort>();

                });
            }
            UIEventListener.Get(BtnBack).onClick = OnBackClick;
            UIEventListener.Get(BtnFace).onClick = OnFaceClick;
            UIEventListener.Get(BtnNeck).onClick = OnNeckClick;
            UIEventListener.Get(BtnShouder).onClick = OnShouderClick;
            UIEventListener.Get(BtnHand).onClick = OnHandClick;
            UIEventListener.Get(BtnRing).onClick = OnRingClick;
            UIEventListener.Get(BtnLeg).onClick = OnLegClick;
            UIEventListener.Get(BtnHead).onClick = OnHeadClick;
            UIEventListener.Get(BtnTail).onClick = OnTailClick;



            // Pads the anchors for the device safe area; the right currency anchor also passes one
            // child path along with its side.
            SafeArea.AddComponent(this.transform.Find("Anchor_TL"), ESafeArea.Left);
            SafeArea.AddComponent(this.transform.Find("UI_CommonCurrency/Panel_27/Anchor_TR"), ESafeArea.Right, new List<string>()
            {
                "CurrencyRoot/Sprite_TopCurrencyBG"
            });
            SafeArea.AddComponent(this.transform.Find("Anchor_Right"), ESafeArea.Right);
        }
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData is optional; a show without it keeps the flag from the previous show.
            if (wndData.ExData != null)
            {
                _preFlag = (UIFlag)wndData.ExData;              
            }
            ShowCurrentTypeItem();
        }
        void ShowCurrentTypeItem()
        {
            handBookList = null;
            handBookList = Config_t_Illustratedhandbook.Singleton.GetClothConfigsByType(type);
            hideAllItemPrefabs();
            // Springs the scroll view back to the origin, so a newly chosen category starts at the
            // top.
            SpringPanel.Begin(scrollView.gameObject, Vector3.zero, 8f);
            // Example: with 5 pooled rows and 7 configs, 2 rows are cloned. With 9 pooled and 4
            // configs, none are cloned; rows 0–3 are refilled and rows 4–8 stay hidden.
            if (itemPrefabList.Count < handBookList.Count)
            {
                for (int i = 0, count = handBookList.Count - itemPrefabList.Count; i < count; i++)
                {
                    UI_IllAccessory_Item item = NGUITools.AddChild(grid.gameObject, ItemPrefab.gameObject).GetComponent<UI_IllAccessory_Item>();
                    itemPrefabList.Add(item);
                }
            }
            //展示列表的赋值
            for (int i = 0; i < handBookList.Count; i++)
            {
                // ShowItem reactivates each row it fills, so exactly the first handBookList.Count
                // rows end up visible.
                itemPrefabList[i].ShowItem(handBookList[i]);
            }
            // Makes the grid re-lay its children after rows were shown or hidden.
            grid.repositionNow = true;

        }
        void hideAllItemPrefabs()
        {
            for (int i = 0; i < itemPrefabList.Count; i++)
            {
                itemPrefabList[i].gameObject.SetActive(false);
            }
        }
        //返回
        void OnBackClick(GameObject go)
        {
            this.Close();
            // Coming from the illustration index returns there, keeping the stored previous flag;
            // with one stored, the index was opened from the personal info window and goes back
            // there. Otherwise it reopens the index with that flag.
            if(PreUIID == UIFlag.ui_illustration)
            {
                // Traced: with no stored flag the third argument is none, otherwise
                // ui_personal_info_new; the stored flag and this window's UIID follow it.
                UIManager.ShowUISync(UIFlag.ui_illustration, UIFlag.ui_illustration, _preFlag == UIFlag.none ? _preFlag : UIFlag.ui_personal_info_new, false, _preFlag,UIID);
            }
            else
            {
                UIManager.ShowUISync(UIFlag.ui_illustration, _preFlag);
            }
        }

        void OnFaceClick(GameObject go)
        {
            this.type = HandBookType.Face;
            this.ShowCurrentTypeItem();
        }
        //颈部
        void OnNeckClick(GameObject go)
        {
            this.type = HandBookType.Neck;
            this.ShowCurrentTypeItem();
        }
        //肩膀
        void OnShouderClick(GameObject go)
        {
            this.type = HandBookType.Shouder;
            this.ShowCurrentTypeItem();
        }
        //手部
        void OnHandClick(GameObject go)
        {
            this.type = HandBookType.Hand;
            this.ShowCurrentTypeItem();
        }
        //Ring
        void OnRingClick(GameObject go)
        {
            this.type = HandBookType.Ring;
            this.ShowCurrentTypeItem();
        }
        //腿部
        void OnLegClick(GameObject go)
        {
            this.type = HandBookType.Leg;
            this.ShowCurrentTypeItem();
        }
        //头顶
        void OnHeadClick(GameObject go)
        {
            this.type = HandBookType.Head;
            this.ShowCurrentTypeItem();
        }
        //尾巴
        void OnTailClick(GameObject go)
        {
            this.type = HandBookType.Tail;
            this.ShowCurrentTypeItem();
        }

        /// <summary>
        /// Releases the background texture and effect and destroys every pooled row. Clearing the
        /// list leaves no destroyed rows referenced.
        /// </summary>
        void OnDestroy()
        {
			if (bgAsset != null)
			{
				bgAsset.Destroy();
				bgTexture.mainTexture = null;
			}
			if (bgEffect != null)
			{
				bgEffect.Destroy();
				bgEffect = null;
				GameObject.Destroy(bgEffectTrans.gameObject);
			}
            for (int i = 0; i < itemPrefabList.Count; i++)
            {
                GameObject.Destroy(itemPrefabList[i].gameObject);
            }
            itemPrefabList.Clear();
        }
        #endregion
    }
}
