/*
 * Shows one jigsaw puzzle at a time from the jigsaw config, and the arrows cycle through them with
 * wrap-around. Opening loads a background, then asks the client world for puzzle state and calls
 * Reset(0). Reset redraws the name, a character model dressed in the gender-specific rewards, 25
 * cells, the lock flag and the puzzle image. Each cell hides once its bit is set in the jigsaw's
 * status mask, and an unlit cell can be lit by a server request when its material is owned. Hiding
 * destroys every loaded image asset and empties the texture cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;
using UnityGMClient;
using ClientData;
using Common;

namespace Modules.UI
{
	public class UI_FashionPuzzleWnd : UI_AutoSortDepthWnd
	{
		/// <summary>
		/// Cell i maps to bit i of the uint status mask, so the count must stay at 32 or below.
		/// </summary>
		public static int CellCount = 25;

		[SerializeField]
		private UITexture		m_textureBackground;
		[SerializeField]
		private GameObject		m_btnClose;
		[SerializeField]
		private UITexture		m_texturePuzzle;		// 拼图图片
		[SerializeField]
		private UI_CharacterRenderer
								m_characterRenderer;
		[SerializeField]
		private GameObject		m_btnArrowLeft;
		[SerializeField]
		private GameObject		m_btnArrowRight;
		[SerializeField]
		private GameObject		m_objLockedFlag;		// 锁定标志
		[SerializeField]
		private GameObject		m_btnUnlock;			// 解锁按钮
		[SerializeField]
		private GameObject		m_objCell;				// 单元格
		[SerializeField]
		private UIGrid			m_gridCells;
		[SerializeField]
		private UILabel			m_labelPuzzleName;		// 拼图名称

		protected override UIFlag UIFlag { get { return UIFlag.ui_fashion_puzzle; } }

		List<ImageAssetItem>	m_imageAssets;
		int						m_puzzleIndex;			// 拼图在配置数组中的下标
		Dictionary<string, Texture2D> m_dicTextures = new Dictionary<string, Texture2D>();	// 缓存拼图 texture

		int PuzzleIndex																		// 拼图在配置数组中的下标
		{
			get
			{
				return m_puzzleIndex;
			}
			set
			{
				// Any negative value wraps to the last entry and any value past the end wraps to
				// 0, e.g. with 4 puzzles -1 becomes 3 and 4 becomes 0.
				m_puzzleIndex = value;
				var arr = Config_t_world_jigsaw.Singleton.Array;
				if (m_puzzleIndex < 0)
				{
					m_puzzleIndex = arr.Length - 1;
				}
				else if (m_puzzleIndex >= arr.Length)
				{
					m_puzzleIndex = 0;
				}
			}
		}
		Item_t_world_jigsaw PuzzleConfig
		{
			get
			{
				var arr = Config_t_world_jigsaw.Singleton.Array;
				// With an empty config array the setter leaves the index at 0 or -1, so the range
				// check fails and this throws.
				if (PuzzleIndex >= 0 && PuzzleIndex < arr.Length) 
					return arr[PuzzleIndex];
				else
					throw new InvalidOperationException("puzzle config is null, index: " + PuzzleIndex);
			}
		}

		public static void Create()
		{
			UIManager.ShowUISync(UIFlag.ui_travel_world, UIFlag.ui_fashion_puzzle);
		}

		// 第一个未解锁的图块是否可解锁
		public static bool CanLightSomeCell()
		{
			if (CSingleton<ClientWorld>.Singleton.m_dicPuzzleInfo == null)
				return false;
			// Pieces are scanned in config order across all puzzles, and the method returns at the
			// first unlit piece, so only that piece's material decides the result.
			foreach (var pieceConfig in Config_t_world_jigsaw_piece.Singleton.Array)
			{
				uint pieceStatus = 0;	// 二进制位序列，某位为 1 表示图块已解锁
				// A puzzle with no entry leaves the status at 0, so every one of its pieces counts
				// as unlit.
				CSingleton<ClientWorld>.Singleton.m_dicPuzzleInfo.TryGetValue((byte)pieceConfig.f_RelationJigsawID, out pieceStatus);
				var hasLight = ((1 << (int)pieceConfig.f_PieceID) & pieceStatus) != 0;
				if (!hasLight)			// 未解锁
				{
					uint matID = pieceConfig.f_RelationItemID;
					var matCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(matID);
					return matCount != 0;
				}
			}
			return false;
		}

		protected override void Awake()
		{
			base.Awake();
			UIEventListener.Get(m_btnClose).onClick = OnClickClose;
			UIEventListener.Get(m_btnArrowLeft).onClick = OnClickArrowLeft;
			UIEventListener.Get(m_btnArrowRight).onClick = OnClickArrowRight;
			UIEventListener.Get(m_btnUnlock).onClick = OnClickUnlock;

			m_imageAssets = new List<ImageAssetItem>();

			// 适应长屏
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TL"), ESafeArea.Left);
			SafeArea.AddComponent(transform.Find("UI_CommonCurrency/Panel_20/Anchor_TR"), ESafeArea.Right,
				new List<string>{"CurrencyRoot/Sprite_TopCurrencyBG"});
		}

		void OnClickUnlock(GameObject go)
		{
			// On success only the lock flag and unlock button are refreshed; cells and image are
			// left as they are.
			CSingleton<ClientWorld>.Singleton.LockPuzzle((byte)PuzzleConfig.f_JigsawID, delegate(uint errorcode)
			{
				if (errorcode == 0)
				{
					ResetLockState();
				}
				else if (errorcode != 0)
				{
					GameHelper.ShowErrorCodeWnd(errorcode);
				}
			});
		}

		void OnClickArrowRight(GameObject go)
		{
			// The setter wraps the incremented index before Reset gets it, so Reset receives an
			// in-range value.
			Reset(++PuzzleIndex);
		}
		
		void OnClickArrowLeft(GameObject go)
		{
			Reset(--PuzzleIndex);
		}

		void OnClickClose(GameObject go)
		{
			Close();
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd();
			// 释放背景等资源
			if (m_imageAssets != null)
			{
				// This covers the background and every puzzle texture loaded while the window was
				// open. The texture cache is cleared below because its entries come from these
				// same assets.
				for (int i = 0; i < m_imageAssets.Count; ++i)
				{
					var asset = m_imageAssets[i];
					if (asset != null)
						asset.Destroy();
				}
				// The lists are emptied here; OnShowWnd loads the background again.
				m_imageAssets.Clear();
			}
			if (m_dicTextures != null)
			{
				m_dicTextures.Clear();
			}
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);

			// 背景图片
			var assetBG = new ImageAssetItem("UI_BG/", "bg_travel_world_shop", true);
			// Registering the asset before it loads lets OnHideWnd destroy it even if the load has
			// not finished.
			m_imageAssets.Add(assetBG);
			assetBG.Load(delegate
			{
				m_textureBackground.mainTexture = assetBG.TexObject;
			});

			CSingleton<ClientWorld>.Singleton.GetPuzzleInfo(delegate
			{
				// Reset runs only after the puzzle info arrives, because ResetCell reads
				// m_dicPuzzleInfo without a null check.
				Reset(0);
			});
		}

		void Reset(int index)
		{
			// The index must be set first, since every step after it reads PuzzleConfig.
			PuzzleIndex = index;
			m_labelPuzzleName.text = PuzzleConfig.f_JigsawName;
			ResetCharacterModel();
			ResetCells();
			ResetLockState();
			ResetPuzzleTexture();
		}

		void ResetCharacterModel()
		{
			var sex = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex;
			var isBoy = sex == Sex_Type.Boy;
			var puzzleConfig = PuzzleConfig;
			// The reward string is picked by role sex and parsed into item IDs that dress the
			// rendered character.
			var strReward = isBoy ? puzzleConfig.f_MReward : puzzleConfig.f_FReward;
			var rewards = GameHelper.ParseRewards(strReward);
			var list = new List<uint>();
			for (int i = 0; i < rewards.Count; ++i)
			{
				list.Add(rewards[i].ItemID);
			}
			m_characterRenderer.Show(sex, list);
		}

		void ResetCells()
		{
			for (int i = 0; i < CellCount; ++i)
			{
				ResetCell(i);
			}
			m_gridCells.Reposition();
		}

		void ResetCell(int cellIndex)
		{
			var name = cellIndex.ToString();
			// Cells are found by the names "0" to "24" and cloned from the template only the first
			// time, so later resets reuse them.
			var trCell = m_gridCells.transform.Find(name);
			if (!trCell)
			{
				trCell = NGUITools.AddChild(m_gridCells.gameObject, m_objCell).transform;
				trCell.name = name;
			}
			uint pieceStatus = 0;	// 二进制位序列，某位为 1 表示图块已解锁
			CSingleton<ClientWorld>.Singleton.m_dicPuzzleInfo.TryGetValue((byte)PuzzleConfig.f_JigsawID, out pieceStatus);
			// For example, status 0b101 marks cells 0 and 2 as lit, so those two are hidden.
			var hasLight = ((1 << cellIndex) & pieceStatus) != 0;
			var tsFlower = trCell.Find("Flower").GetComponent<TweenScale>();
			trCell.gameObject.SetActive(!hasLight);
			if (hasLight)
			{
				tsFlower.gameObject.SetActive(false);
				return;
			}
			
			// Finds the piece config whose piece ID equals this cell index within the current
			// jigsaw.
			var pieceConfig = Array.Find(Config_t_world_jigsaw_piece.Singleton.Array, delegate(Item_t_world_jigsaw_piece p) {
				return p.f_PieceID == cellIndex && p.f_RelationJigsawID == PuzzleConfig.f_JigsawID;
			});
			uint matID = pieceConfig.f_RelationItemID;
			var matCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(matID);
			// Any nonzero amount of the material counts as enough to light the cell.
			var matEnough = matCount != 0;
			tsFlower.gameObject.SetActive(matEnough);
			if (matEnough)
			{
				tsFlower.PlayForward();
			}
			else
			{
				tsFlower.ResetToBeginning();
				trCell.GetComponent<UISprite>().color = Color.white;
			}
			
			// The handler is replaced on every reset, so it always captures this cell's current
			// piece config and material state.
			UIEventListener.Get(trCell.gameObject).onClick = delegate(GameObject go)
			{
				if (matEnough)
				{
					ToLightCell(pieceConfig, cellIndex);
				}
				else
				{
					string matName = Config_t_item.Singleton.GetConfig(matID).f_Name;
					UIMessageMgr.ShowMessageTips(string.Format(Localization.Get("您没有 {0}"), matName));
				}
				Debug.Log(string.Format("id: {0}\treward: {1}\tmat: {2}", pieceConfig.f_PieceID, pieceConfig.f_LightReward, pieceConfig.f_RelationItemID));
			};
		}

		void ToLightCell(Item_t_world_jigsaw_piece config, int cellIndex)
		{
			CSingleton<ClientWorld>.Singleton.LightPuzzleCell((byte)config.f_RelationJigsawID, (byte)config.f_PieceID, delegate(uint errorcode, List<RewardItemElem> rewards)
			{
				if (errorcode == 0)
				{
					// Only this one cell is redrawn before the reward window opens.
					ResetCell(cellIndex);
					UI_ItemRewardWnd.Create(rewards);
				}
				else if (errorcode != 0)
				{
					GameHelper.ShowErrorCodeWnd(errorcode);
				}
			});
		}

		private void ResetLockState()
		{
			// The lock comparison uses the single lock ID held by the client world, so at most one
			// puzzle shows as locked.
			var locked = PuzzleConfig.f_JigsawID == CSingleton<ClientWorld>.Singleton.m_lockPuzzleID;
			m_objLockedFlag.SetActive(locked);
			m_btnUnlock.SetActive(!locked);
		}

		void ResetPuzzleTexture()
		{
			var puzzleConfig = PuzzleConfig;
			var textureName = puzzleConfig.f_JigsawRes;
			if (string.IsNullOrEmpty(textureName))
            {
				throw new ArgumentException("string.IsNullOrEmpty(textureName), puzzle id: " + puzzleConfig.f_JigsawID);
            }

			Texture2D texture;
			// The cache is keyed by resource name, so switching back to a puzzle that is already
			// loaded skips the load.
			if (m_dicTextures.TryGetValue(textureName, out texture))					// 已经加载过
            {
				m_texturePuzzle.mainTexture = texture;
				return;
			}

			// 加载
			var assetPuzzle = new ImageAssetItem("Activity/Bg/", textureName, true);
			m_imageAssets.Add(assetPuzzle);
			// The wait indicator stays up until the load callback hides it.
			UIMessageMgr.ShowMsgWait(true, "");
			assetPuzzle.Load(delegate
			{
				UIMessageMgr.ShowMsgWait(false, "");
				m_texturePuzzle.mainTexture = assetPuzzle.TexObject;
				m_dicTextures[textureName] = assetPuzzle.TexObject;
			});
		}
	}
}
