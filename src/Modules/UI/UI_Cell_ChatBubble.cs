/*
 * Shows a chat message as a timed bubble. Show filters the text and has ChatCommonDef lay out the
 * label along with the positions of symbols and stickers. It then grows the cell pools as needed,
 * and RefreshBubbleById sizes and skins the bubble from the beautify-bubble config for the given
 * id. PlayOpenAnim runs the scale tween and starts a timer of 5. When that timer fires,
 * HideChatBubble plays the position and alpha tweens and starts a timer of 0.5 that calls Hide.
 * Both timers are tracked in fields, so a new Show or the object's destruction cancels any pending
 * hide.
 */
using Common;
using ClientData;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Modules.UI
{
	public class UI_Cell_ChatBubble : MonoBehaviour
	{
		[SerializeField] private UILabel lblContent;
		[SerializeField] private GameObject bubbleObj;
		[SerializeField] private GameObject prefabSymbol;
		[SerializeField] private GameObject prefabSticker;
		/// <summary>
		/// Anchor widgets for bubble type 4; one effect instance is spawned under each of them.
		/// </summary>
		[SerializeField] private UIWidget[] m_EffectPos;
        [SerializeField] private UISprite chatBubbleText;
        /// <summary>
        /// Indexed by bubble type minus one: frame i is shown only when f_BubbleType equals i + 1.
        /// </summary>
        [SerializeField] private UISprite[] chatBubbleFrame;

		/// <summary>
		/// The effect asset for bubble type 4. It is released by ClearEffect on every refresh and
		/// on destroy.
		/// </summary>
		private EffectAssetItem effect = null;
		/// <summary>
		/// These pools only grow. Cells beyond the current message's count are hidden and kept for
		/// later messages, not destroyed.
		/// </summary>
		private List<UI_Cell_ChatSymbol> m_ListSymbol = new List<UI_Cell_ChatSymbol>();
		private List<UI_Cell_ChatSticker> m_ListSticker = new List<UI_Cell_ChatSticker>();
		private List<GameObject> m_ListEffect = new List<GameObject>();
		/// <summary>
		/// Padding added to the label's printed size to get the background sprite's size.
		/// </summary>
		private const int BUBBLE_CHATTEXT_WIDTHOFFSET = 30;
		private const int BUBBLE_CHATTEXT_HEIGHTOFFSET = 20;

        private TweenAlpha ta;
		private TweenPosition tp;
		private TweenScale ts;

		/// <summary>
		/// Looks up the tween on bubbleObj on first use and caches it. TP and TS work the same way.
		/// </summary>
		private TweenAlpha TA
		{
			get
			{
				if (ta == null)
				{
					ta = bubbleObj.GetComponent<TweenAlpha>();
				}
				return ta;
			}
		}

		private TweenPosition TP
		{
			get
			{
				if (tp == null)
				{
					tp = bubbleObj.GetComponent<TweenPosition>();
				}
				return tp;
			}
		}

		private TweenScale TS
		{
			get
			{
				if (ts == null)
				{
					ts = bubbleObj.GetComponent<TweenScale>();
				}
				return ts;
			}
		}

		/// <summary>
		/// Clones the loaded effect prefab under the label; the caller then reparents it to an
		/// anchor widget.
		/// </summary>
		private GameObject GetEffectObj(EffectAssetItem effect)
		{
			return Instantiate(effect.Prefab, lblContent.cachedTransform) as GameObject;
		}

		private void RecycleEffectCell(GameObject cell)
		{
			Destroy(cell);
		}
		public void Show(string content, uint id= 0)
		{
			gameObject.SetActive(true);
			string strContent = content;
			string strWord = "";
			StringBuilder buildFormat = new StringBuilder();
			List<SymbolInfo> listSymbols = new List<SymbolInfo>();
			List<StickerInfo> listStickers = new List<StickerInfo>();

			// The filter rewrites strContent through ref, so the layout below and the shown text
			// both use the filtered string.
			FilterSensitiveWords.IsContainSensitiveWords(ref strContent, out strWord);
			// Fills listSymbols and listStickers with positions and writes the label markup into
			// buildFormat.
			ChatCommonDef.CalculateSymbolSize(lblContent, strContent, ref listSymbols, ref listStickers, ref buildFormat, false);
			lblContent.text = buildFormat.ToString();
			// 创建表情
			for (int i = m_ListSymbol.Count; i < listSymbols.Count; i++)
			{
				GameObject go = NGUITools.AddChild(lblContent.cachedGameObject, prefabSymbol);
				go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				m_ListSymbol.Add(go.GetComponent<UI_Cell_ChatSymbol>());
			}
			for(int i = m_ListSticker.Count; i < listStickers.Count; i++)
            {
				GameObject obj = NGUITools.AddChild(lblContent.cachedGameObject, prefabSticker);
				obj.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				m_ListSticker.Add(obj.GetComponent<UI_Cell_ChatSticker>());
            }
			UI_Cell_ChatSymbol symbol = null;
			for (int i = 0, count = m_ListSymbol.Count; i < count; i++)
			{
				symbol = m_ListSymbol[i];
				if (i < listSymbols.Count)
				{
					symbol.cachedTransform.parent = lblContent.cachedTransform;
					symbol.Show(listSymbols[i]);
				}
				else
				{
					symbol.Hide();
				}
			}
			UI_Cell_ChatSticker sticker = null;
			bool isDynamicSticker = false;
			for (int i = 0, count = m_ListSticker.Count; i < count; i++)
			{
				sticker = m_ListSticker[i];
				if (i < listStickers.Count)
				{							
					sticker.cachedTransform.parent = lblContent.cachedTransform;
					sticker.Show(listStickers[i]);
				}
				else
				{				
					sticker.Hide();
				}
				// Type 2 stickers mark the bubble as dynamic. This position overrides the one
				// sticker.Show just set, placing the sticker at the label's position offset by
				// (-20, -100).
				if (i < listStickers.Count && sticker.GetStickerType() == 2)
				{
					isDynamicSticker = true;
					sticker.cachedTransform.localPosition = lblContent.cachedTransform.localPosition + new Vector3(-20f, -100f, 0f);
				}
			}
			// Must come after lblContent.text is set, because RefreshBubbleById reads the label's
			// printedSize to size the background.
			RefreshBubbleById(id, listSymbols.Count, isDynamicSticker);
			PlayOpenAnim();
		}
		
		/// <summary>
		/// Resets the position and alpha tweens and disables them, which undoes any fade-out left
		/// by the previous message. Clearing the timers first leaves only one pending hide.
		/// </summary>
		private void PlayOpenAnim()
		{
			TP.ResetToBeginning();
			TP.enabled = false;
			TA.ResetToBeginning();
			TA.enabled = false;
			TS.ResetToBeginning();
			TS.PlayForward();
			ClearTimer();
			playHideTimer = TimerManager.AddTimerReturn(5, HideChatBubble);
		}
		/// <summary>
		/// 泡泡淡出
		/// </summary>
		private void HideChatBubble()
		{
			// Removes the timer that invoked this method, then starts the short timer that ends in
			// Hide once the tweens have played.
			ClearTimer();
			TP.ResetToBeginning();
			TP.PlayForward();
			TA.ResetToBeginning();
			TA.PlayForward();
			hideTimer = TimerManager.AddTimerReturn(0.5f, Hide);
		}
		/// <summary>
		/// Destroys the spawned effect instances but keeps the effect asset; only ClearEffect
		/// releases that asset.
		/// </summary>
		private void Hide()
		{
			for (int i = 0; i < m_ListEffect.Count; i++)
			{
				m_ListEffect[i].SetActive(false);
				RecycleEffectCell(m_ListEffect[i]);
			}
			m_ListEffect.Clear();
			ClearTimer();
			this.gameObject.SetActive(false);
		}

		private Timer playHideTimer;
		private Timer hideTimer;
		/// <summary>
		/// Each field is set to null after removal, so repeated calls do nothing.
		/// </summary>
		private void ClearTimer()
		{
			if (playHideTimer != null)
			{
				TimerManager.Remove(playHideTimer);
				playHideTimer = null;
			}
			if (hideTimer != null)
			{
				TimerManager.Remove(hideTimer);
				hideTimer = null;
			}
		}
		private void ClearEffect()
		{
			if (effect != null)
			{
				effect.Destroy();
				effect = null;
			}
		}
		/// <summary>
		/// Timers hold callbacks into this object, so they are removed when it is destroyed, and
		/// the effect asset is let go.
		/// </summary>
		private void OnDestroy()
		{
			ClearTimer();
			ClearEffect();
		}
		private void RefreshBubbleById(uint id, int symbolCount, bool isDynamicSticker)
		{
			Vector2 size = lblContent.printedSize;
			for (int i = 0; i < m_ListEffect.Count; i++)
			{
				m_ListEffect[i].SetActive(false);
				RecycleEffectCell(m_ListEffect[i]);
			}
			m_ListEffect.Clear();
			ClearEffect();
            // Looks up the bubble config whose f_Index matches id. For id 0 the result is not
            // read, because of the early return below.
            Item_t_beautify_bubble config = Array.Find(Config_t_beautify_bubble.Singleton.Array, a => a.f_Index == id);
			// A message with a type 2 sticker and no symbols gets a fixed 130x110 box. Otherwise
			// the box is the printed size plus padding; for example, 200x40 becomes 230x60.
			if (isDynamicSticker && symbolCount == 0)
            {
				int thewidth = 130;
				int theheight = 110;
				chatBubbleText.width = thewidth;
				chatBubbleText.height = theheight;
			}
			else
			{
                chatBubbleText.width = (int)size.x + BUBBLE_CHATTEXT_WIDTHOFFSET;
				chatBubbleText.height = (int)size.y + BUBBLE_CHATTEXT_HEIGHTOFFSET;
			}
			// Id 0 uses the default background, hides every frame and loads no effect.
			if (id == 0)
			{
				chatBubbleText.spriteName = "ChatBubble/ChatBubbleText_Lv0";
				for (int i = 0; i < chatBubbleFrame.Length; i++)
				{
					chatBubbleFrame[i].gameObject.SetActive(false);
				}
				return;
			}
			chatBubbleText.spriteName = "ChatBubble/" + config.f_BgName;
			// The effect is created before the frame loop so the type 4 branch can load it.
			if (config.f_BubbleType == 4)
			{
                effect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_ChatWindow, config.f_TopName);
			}
			// Only frame f_BubbleType - 1 is activated. A type outside 1 to the array length hides
			// every frame.
			for (int i = 0; i < chatBubbleFrame.Length; i++)
			{
				if (config.f_BubbleType == i + 1)
				{
					chatBubbleFrame[i].gameObject.SetActive(true);
					chatBubbleFrame[i].spriteName = "ChatBubble/" + config.f_TopName;
					UIWidget frameWidget = chatBubbleFrame[i].GetComponent<UIWidget>();
					UISpriteData atlas = chatBubbleFrame[i].GetAtlasSprite();
					int H = 0;
					int W = 0;
					if (config.f_BubbleType == 1)
					{
						// Type 1 takes the first two parsed floats as horizontal anchor offsets.
						// Its height is the atlas sprite's height plus vertical padding, times
						// pixelSize.
						float[] list_float = GameHelper.ParseFloatArray(config.f_BubblePos);
						frameWidget.leftAnchor.Set(1, list_float[0]);
						frameWidget.rightAnchor.Set(1, list_float[1]);
						H = Mathf.RoundToInt(chatBubbleFrame[i].pixelSize * (atlas.height + atlas.paddingTop + atlas.paddingBottom));
						chatBubbleFrame[i].height = H;
					}
                    else if (config.f_BubbleType == 2)
					{
						// The width comes from the atlas sprite. Both horizontal anchors use
						// relative 1 with ±W/2, so the frame is W wide and centred on that point;
						// for example, W = 40 gives -20 and +20.
						W = Mathf.RoundToInt(chatBubbleFrame[i].pixelSize * (atlas.width + atlas.paddingLeft + atlas.paddingRight));
						chatBubbleFrame[i].width = W;
						frameWidget.leftAnchor.Set(1, -W / 2f);
						frameWidget.rightAnchor.Set(1, W / 2f);
						frameWidget.bottomAnchor.Set(0, -14);
						frameWidget.topAnchor.Set(1, 20);
					}
					else if (config.f_BubbleType == 3)
					{
						// Type 3 reads four parsed floats as the left, right, bottom and top
						// anchor offsets.
						float[] list_float = GameHelper.ParseFloatArray(config.f_BubblePos);
						frameWidget.leftAnchor.Set(0, list_float[0]);
						frameWidget.rightAnchor.Set(1, list_float[1]);
						frameWidget.bottomAnchor.Set(0, list_float[2]);
						frameWidget.topAnchor.Set(1, list_float[3]);
					}
					else if (config.f_BubbleType == 4)
					{
						// Instances are created in the load callback and added to m_ListEffect, so
						// Hide and the next refresh can destroy them. The anchors named "RightTop"
						// and "LeftBottom" get a 180° turn about Y.
						effect.Load(() =>
						{
							for (int j = 0; j < m_EffectPos.Length; j++)
							{
								GameObject go = GetEffectObj(effect);
								go.transform.parent = m_EffectPos[j].transform;
								go.name = "effecttxBubble";
								go.transform.localPosition = Vector3.zero;
								go.transform.localScale = Vector3.one;
								go.SetActive(true);
								m_ListEffect.Add(go);
								if (m_EffectPos[j].name == "RightTop" || m_EffectPos[j].name == "LeftBottom")
								{
									go.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
								}
							}
						});
					}
				}
				else
				{
					chatBubbleFrame[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
