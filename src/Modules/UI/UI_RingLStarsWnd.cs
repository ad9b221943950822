/*
 * Raises a marry ring by one star. It shows the materials, gold price, ring icon and star row
 * needed to reach the static nextRing. The level-up button checks materials and currency locally,
 * then sends a request for currentRing. The response, delivered through Messenger, advances
 * currentRing and nextRing to the next config index and plays a merge effect. After the effect the
 * window redraws for the new target, or closes and refreshes the church ring list when no higher
 * ring exists. Both static rings must be set before the window is shown, because ShowFormulaInfo
 * reads nextRing right away.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
	public sealed class UI_RingLStarsWnd : UIWndBase {
		/// <summary>
		/// Serializable so the inspector can fill it. Group k holds the cells used when a formula
		/// needs k+1 materials.
		/// </summary>
		[Serializable]
		class NeedItemGroup
        {
            public UI_Cell_RingLStarNeedItemcs[] needItems;
			public void HideAll()
            {
                // Hides every cell in the group. A group with no array is skipped.
                if (needItems != null)
                {
                    for (int i = 0; i < needItems.Length; i++)
                    {
						needItems[i].Hide();
                    }
                }
            }
        }

		[SerializeField] NeedItemGroup[] itemsGroup;
        [SerializeField] GameObject m_BtnClose;
        [SerializeField] GameObject m_BtnLStar;
		[SerializeField] GameObject m_BtnLStarGrey;
        [SerializeField] UITexture m_TxBG;
		[SerializeField] UITexture m_TxFormulaIcon;
		[SerializeField] UIGrid m_RingLevelGrid;
        [SerializeField] UILabel m_LblPrices;
        [SerializeField] UITexture m_TxCurrency;

        ImageAssetItem	m_CurrencyAsset;
		UI_Cell_RingLStarNeedItemcs[] m_NeedItems;
        ImageAssetItem m_BGElem;
        ClientFormulaData chooseFormulaData;
        /// <summary>
        /// The smallest MaxCount among the shown material cells.
        /// </summary>
        uint        	m_MaxSynthetiseCount;
		/// <summary>
		/// Set by RefreshFormulaNumb. It gates both which button is visible and the level-up
		/// request.
		/// </summary>
		bool        	m_IsEnough    = false;
		ImageAssetItem	m_FormulaAsset;

        /// <summary>
        /// Static, so they are set from outside before the window opens and replaced here after
        /// each successful level-up.
        /// </summary>
        public static Item_t_marry_ring currentRing;
        public static Item_t_marry_ring nextRing;

        UI_ChurchRingWnd ringWnd;
        /// <summary>
        /// Star index shown as blinking, which the level-up callback later turns off.
        /// </summary>
        uint presentStarLevel = 0;

        [SerializeField] GameObject prefabEffectBoom;
        [SerializeField] Transform effectRoot;
        EffectAssetItem assetBoom1,assetBoom2,assetTrail;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_ring_star;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            UIEventListener.Get(m_BtnClose).onClick = ClickCloseBtn;
            UIEventListener.Get(m_BtnLStar).onClick = ClickLStarBtn;
        }
        
        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<uint>.AddListener(ClientCouple.str_RingLevelUpRes, RingLevelUpCallBack);
        }
        
        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<uint>.RemoveListener(ClientCouple.str_RingLevelUpRes, RingLevelUpCallBack);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
			base.OnShowWnd(wndData);
            // Null unless the church ring window exists and is a UI_ChurchRingWnd. Both close
            // paths check for that.
            ringWnd = UIManager.GetUIWnd(UIFlag.ui_church_ring) as UI_ChurchRingWnd;
			// The background is loaded only once per window instance and kept across shows.
			if (m_BGElem == null)
			{
				m_BGElem = new ImageAssetItem("UI_BG/", "BG_Bag", false);
				m_BGElem.Load(() =>
				{
					m_TxBG.mainTexture = m_BGElem.TexObject;
				});
			}
			ShowFormulaInfo();
        }

        void ShowFormulaInfo()
		{
            chooseFormulaData = new ClientFormulaData(nextRing);
            List<FormulaNeedData> needs = chooseFormulaData.ListNeed;
            int len = needs.Count;
			// The group is chosen by material count: 3 needs select itemsGroup[2]. ListNeed must
			// be non-empty and no longer than itemsGroup.
			m_NeedItems = itemsGroup[len - 1].needItems;
            // All groups are hidden first, so cells from a previous formula with a different size
            // do not linger.
            for (int i = 0, imax = itemsGroup.Length; i < imax; i++)
            {
                itemsGroup[i].HideAll();
            }
            // The loop runs over the chosen group's cells and indexes needs with the same i. The
            // group must not have more cells than there are needs.
            for (int i = 0, imax = m_NeedItems.Length; i < imax; i++)
            {
				m_NeedItems[i].Show(needs[i]);
            }
			// Must run after the cells are shown, because it asks each cell whether its material
			// is enough.
			RefreshFormulaNumb ();
			m_MaxSynthetiseCount = uint.MaxValue;
			// A minimum over the cells. For example, MaxCount values 4, 2 and 7 leave 2.
			for (int i = 0, imax = m_NeedItems.Length; i < imax; i++)
            {
				if (m_NeedItems[i].MaxCount < m_MaxSynthetiseCount)
                {
					m_MaxSynthetiseCount = m_NeedItems[i].MaxCount;
                }
            }
			
            // The price icon always comes from the Gold consume item's config.
            uint imageId = Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.Gold);
			string iconName = Config_t_item.Singleton.GetConfig(imageId).f_IconName;

            // The previous icon asset is destroyed before a new one is made, because this method
            // runs again after every level-up.
            if (m_CurrencyAsset != null)
            {
                m_CurrencyAsset.Destroy();
                m_TxCurrency.mainTexture = null;
            }
            m_CurrencyAsset = new ImageAssetItem("ItemIcon/", iconName, true);
            m_CurrencyAsset.Load(() =>
            {
                m_TxCurrency.mainTexture = m_CurrencyAsset.TexObject;
            });

			if (m_FormulaAsset != null)
            {
				m_FormulaAsset.Destroy();
				m_TxFormulaIcon.mainTexture = null;
            }
            m_FormulaAsset = new ImageAssetItem("RingIcon/", nextRing.f_RingIcon, false);
			m_FormulaAsset.Load(() =>
            {
				m_TxFormulaIcon.mainTexture = m_FormulaAsset.TexObject;
            });

            // The row shows the target ring's star count.
            SetRingStar(nextRing.f_RingStar);
		}

		void RefreshFormulaNumb()
        {
            m_LblPrices.text = chooseFormulaData.SynthesisPrices.ToString();

            // A single short material makes the whole formula not enough.
            m_IsEnough = true;
			for (int i = 0; i < m_NeedItems.Length; i++)
            {
				if (!m_NeedItems[i].CheckMaterialIsEnought())
                {
                    m_IsEnough = false;
                }
            }

            if (m_IsEnough)
            {
				// Only one of the two buttons is active at a time. Just the active one has a click
				// handler here.
				m_BtnLStar.SetActive(true);
				m_BtnLStarGrey.SetActive(false);
            }
            else
            {
				m_BtnLStar.SetActive(false);
				m_BtnLStarGrey.SetActive(true);
            }
        }

		void ClickCloseBtn(GameObject go)
        {
            if (ringWnd != null)
            {
                ringWnd.RefreshRingListUI();
            }
            Close();
        }

		void ClickLStarBtn(GameObject go)
		{
			// Rechecked here because the flag is the only material gate before the request.
			if (!m_IsEnough)
			{
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(@"Synthetise_UnenoughMaterial"));
				return;
			}
				
            // Currency is checked against the formula's own currency type and price.
            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnough(chooseFormulaData.CurrencyType, chooseFormulaData.SynthesisPrices))
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(@"货币不足!"));
				return;
            }
            //向服务器发送请求
			CSingleton<ClientCouple>.Singleton.SendMsgRingLevelUp(currentRing.f_IndexID);
		}

        /// <summary>
        /// Children below star are shown at full alpha with no tween. Child star-1 is then set
        /// blinking. For example, star 3 shows children 0 to 2 with child 2 blinking. The star
        /// value must be at least 1 and no more than the child count.
        /// </summary>
        void SetRingStar(uint star)
        {
            //显示已经领取的星
            for (int i = 0; i < m_RingLevelGrid.transform.childCount; i++)
            {
                Transform starChild = m_RingLevelGrid.transform.GetChild(i);
                starChild.gameObject.SetActive(i < star);
                starChild.GetComponent<TweenAlpha>().enabled = false;
                starChild.GetComponent<UISprite>().alpha = 255;
            }

            // Remembered so RingLevelUpCallBack can stop this star's blink.
            presentStarLevel = star;
            //显示闪一闪的星
            m_RingLevelGrid.transform.GetChild((int)star - 1).gameObject.SetActive(true);
            m_RingLevelGrid.transform.GetChild((int)star - 1).GetComponent<TweenAlpha>().enabled = true;
            //排序星
            m_RingLevelGrid.Reposition();
        }

        void RingLevelUpCallBack(uint code)
        {
            if (code == 0)
            {
                UIMessageMgr.ShowMessageTipsById("升星成功");
                // The star just earned stops blinking and stays fully visible.
                m_RingLevelGrid.transform.GetChild((int)presentStarLevel - 1).GetComponent<TweenAlpha>().enabled = false;
                m_RingLevelGrid.transform.GetChild((int)presentStarLevel - 1).GetComponent<UISprite>().alpha = 255;
                //修改玩家戒指等级数据
                CSingleton<ClientCouple>.Singleton.ringManager.StarLevelUp(currentRing.f_RingID);

                // The next ring is looked up at IndexID + 1. A null result means no higher ring,
                // which the effect coroutine checks at its end.
                currentRing = nextRing;
                nextRing = Config_t_marry_ring.Singleton.GetConfig((ushort)(currentRing.f_IndexID + 1));

                // Runs on the shared UI coroutine runner rather than this component.
                UICoroutine.uiCoroutine.StartCoroutine(PlaySynthetiseEffect());
            }
            else
            {
                // A nonzero code is shown as a tip looked up by that id.
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }

        IEnumerator PlaySynthetiseEffect()
        {
            // The empty mask is on during the effect and removed before the window redraws or
            // closes.
            UIMessageMgr.ShowMsgEmptyMask(true);
            // The three effect assets load only on the first run. The loop waits until all three
            // load callbacks have fired.
            if (assetBoom1 == null)
            {
                assetBoom1 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Boom1");
                bool isLoadBoom1 = false;
                assetBoom1.Load(() => { isLoadBoom1 = true; });
                assetBoom2 = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Boom2");
                bool isLoadBoom2 = false;
                assetBoom2.Load(() => { isLoadBoom2 = true; });
                assetTrail = new EffectAssetItem(EffectAssetHelp.Subfolder_UI, "UIFX_MFGF_Trail");
                bool isLoadTrail = false;
                assetTrail.Load(() => { isLoadTrail = true; });
                while (!isLoadBoom1 || !isLoadBoom2 || !isLoadTrail)
                {
                    yield return null;
                }
            }
            List<GameObject> listTrail = new List<GameObject>();
            List<GameObject> listBoom = new List<GameObject>();
            // For each material cell, a clone of prefabEffectBoom is placed at effectRoot with a
            // trail child, and a Boom1 burst is placed at the cell.
            for (int i = 0, imax = m_NeedItems.Length; i < imax; i++)
            {
                GameObject boom = NGUITools.AddChild(prefabEffectBoom.transform.parent.gameObject, prefabEffectBoom);
                boom.transform.localPosition = effectRoot.localPosition;
                GameObject trail = GameObject.Instantiate(assetTrail.Prefab) as GameObject;
                trail.transform.parent = boom.transform;
                trail.transform.localPosition = Vector3.zero;
                trail.transform.localRotation = Quaternion.identity;
                trail.transform.localScale = Vector3.one;
                // The boom container is stored, so destroying it also removes its trail child.
                listTrail.Add(boom);
                boom.SetActive(true);
                boom.GetComponent<TweenRotation>().ResetToBeginning();
                boom.GetComponent<TweenRotation>().PlayForward();
                GameObject boom1 = GameObject.Instantiate(assetBoom1.Prefab) as GameObject;
                boom1.transform.parent = effectRoot;
                boom1.transform.position = m_NeedItems[i].transform.position;
                boom1.transform.localRotation = Quaternion.identity;
                boom1.transform.localScale = Vector3.one;
                listBoom.Add(boom1);

                TweenPosition trailPosition = TweenPosition.Begin(trail, 0.5f, Vector3.zero);
                // The start point is given in the boom's local space, so the trail moves from the
                // cell to the centre over 0.5 s after a 0.1 s delay.
                trailPosition.from = boom.transform.InverseTransformPoint(boom1.transform.position);
                trailPosition.delay = 0.1f;
            }

            // The central burst stays hidden until the trails have arrived, about 0.5 s in.
            GameObject boom2 = GameObject.Instantiate(assetBoom2.Prefab) as GameObject;
            boom2.transform.parent = effectRoot;
            boom2.transform.localPosition = Vector3.zero;
            boom2.transform.localRotation = Quaternion.identity;
            boom2.transform.localScale = Vector3.one;
            boom2.SetActive(false);

            yield return new WaitForSeconds(0.5f);
            boom2.SetActive(true);
            // The burst runs for one second, then every spawned object is destroyed.
            yield return new WaitForSeconds(1);
            for (int i = 0, imax = listTrail.Count; i < imax; i++)
            {
                GameObject.Destroy(listTrail[i]);
            }
            for (int i = 0, imax = listBoom.Count; i < imax; i++)
            {
                GameObject.Destroy(listBoom[i]);
            }
            GameObject.Destroy(boom2);

            UIMessageMgr.ShowMsgEmptyMask(false);

            //if there are not more rings at a higher level close the wnd
            if (nextRing == null)
            {
                if (ringWnd != null)
                {
                    ringWnd.RefreshRingListUI();
                }
                Close();
            }
            else
            {
                // Redraws the window for the ring that nextRing now holds.
                ShowFormulaInfo();
            }
        }
	}
}
