/*
 * Runs a share overlay that captures the screen to a PNG and passes the file to the SDK's share
 * call. CreateUI stores optional before and after capture callbacks and a list of objects to hide
 * in static fields, then opens this window together with the Facebook window through UIManager.
 * OnShowWnd places the logo, QR code and buttons by PreUIID, and in cloth-or-pet mode takes a
 * screenshot at once with the share UI hidden, keeping it in mainScreenShot. OnClickShare then
 * runs CaptureImage, which either reads a fresh frame or reuses that stored shot, writes it to a
 * file and shares it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
	public sealed class UI_CommonShareWnd : UI_AutoSortDepthWnd
	{
		#region SerializeField
		[SerializeField] private GameObject btnFBShare;
		[SerializeField] private GameObject btnShare;
		[SerializeField] private UITexture txShareLogo;
		[SerializeField] private UITexture txShareQRCode;
		[SerializeField] private UISprite shareBtnBg;
		[SerializeField] private Transform shareLabel;
		[SerializeField] private GameObject clothOrSpiritShareRoot;
		[SerializeField] private UITexture m_Texture;
		[SerializeField] private GameObject btn_Back;
		[SerializeField] private GameObject m_Sprite_Gray;
		#endregion
		private ImageAssetItem logoImage;
		private ImageAssetItem qrCodeImage;
		protected override UIFlag UIFlag
		{
			get { return Modules.UI.UIFlag.ui_common_share; }
		}

		/// <summary>
		/// Static, so they outlive any single window instance; set by CreateUI and read during
		/// capture.
		/// </summary>
		private static Action screenCaptureBefor;
		private static Action screenCaptureAfter;
		/// <summary>
		/// Objects turned off while the cloth-or-pet screenshot is taken and turned back on after
		/// it; HideUI leaves this list set.
		/// </summary>
		private static List<GameObject> gameObjectsNeedHide;
		private Texture2D mainScreenShot;
		private bool isShareClothOrPet;

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			
			UIEventListener.Get(btn_Back).onClick = OnClickBack;
			// Keeps the back button inside the left safe area.
			SafeArea.AddComponent(transform.Find("Panel_60/Btn_Back"), ESafeArea.Left, null, true, ESafeAreaOffset.ThirdFourth);
		}
		public static void CreateUI(UIFlag preUI, Action _screenCaptureBefor = null, Action _screenCaptureAfter = null,bool isShareClothOrPet = false, List<GameObject> _gameObjectsNeedHide = null)
		{
			// The callbacks are stored before the identifier check below, so an early return still
			// leaves them set.
			screenCaptureBefor = _screenCaptureBefor;
			screenCaptureAfter = _screenCaptureAfter;
			gameObjectsNeedHide = _gameObjectsNeedHide;
			// 审核包屏蔽
			if( Application.identifier == "com.lorronix.xinwu.telrovel")
				return;
			
			if (isShareClothOrPet)
			{
				// The flag travels as the window's ExData. OnShowWnd reads it when it is
				// non-null, and the call without it resets isShareClothOrPet to false.
				UIManager.ShowUISync( UIFlag.ui_facebook, UIFlag.ui_common_share, preUI,false, isShareClothOrPet);
			}
			else
			{
			    UIManager.ShowUISync( UIFlag.ui_facebook, UIFlag.ui_common_share, preUI, false );	
			}
		}

		public static void HideUI()
		{
			if( UIManager.IsUIShowing( UIFlag.ui_common_share ) )
				UIManager.HideUIWnd( UIFlag.ui_common_share );
			screenCaptureBefor = null;
			screenCaptureAfter = null;
		}
		
		public override void InitWndOnStart()
		{
			// The logo and QR code assets created here are released in OnDestroy, not in
			// OnHideWnd.
			clothOrSpiritShareRoot.GetComponent<UITextureEx>().SetMainTexture("UI_BG/","bg_share",true);
			UIEventListener.Get(btnFBShare).onClick = OnClickShare;
			UIEventListener.Get(btnShare).onClick = OnClickShare;
			// The QR code stays hidden except during a capture in a package whose PackageEnum name
			// contains CN.
			txShareQRCode.cachedGameObject.SetActive(false);
			logoImage = new ImageAssetItem("Share/", "logo");
			qrCodeImage = new ImageAssetItem("Share/", "qrcode");
			logoImage.Load(() =>
			               {
				               txShareLogo.mainTexture = logoImage.TexObject;
				               txShareLogo.MakePixelPerfect();
			               });
			qrCodeImage.Load(() =>
			                 {
				                 txShareQRCode.mainTexture = qrCodeImage.TexObject;
			                 });
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			
			// Without ExData the back button and gray sprite are hidden; with ExData they are left
			// alone, and ScreenShot turns them on at its end.
			if (wndData.ExData != null)
			{
				isShareClothOrPet = (bool) wndData.ExData;
			}
			else
			{
				isShareClothOrPet = false;
				btn_Back.SetActive(false);
				m_Sprite_Gray.SetActive(false);
			}
			
			// Default positions come first so each PreUIID branch below overrides only what
			// differs, and a window reused from another caller does not keep an old layout.
			txShareQRCode.cachedTransform.localPosition = new Vector3(-30, 30, 0);
			txShareLogo.cachedTransform.localPosition = new Vector3(140, -75, 0);
			btnFBShare.transform.localPosition = new Vector3(0, -267, 0);
			btnShare.transform.localPosition = new Vector3(0, -267, 0);
			if (PreUIID == UIFlag.ui_item_reward)
			{
				// Here the logo's x follows Screen.width / 2, so it shifts with screen resolution.
				txShareLogo.cachedTransform.localPosition = new Vector3(Screen.width / 2, -75, 0);
			}
			// 结算界面添加分享
			else if (PreUIID == UIFlag.ui_settlement
			         || PreUIID == UIFlag.ui_starlight_theatre_settlement
			         || PreUIID == UIFlag.ui_casual_battle_settlement)
			{
				txShareLogo.cachedTransform.localPosition = new Vector3(252, -46, 0);
				txShareQRCode.cachedTransform.localPosition = new Vector3(-716, 174, 0);
				btnFBShare.transform.localPosition = new Vector3(-54, -311, 0);
				btnShare.transform.localPosition = new Vector3(-54, -311, 0);
			}
			else if (PreUIID == UIFlag.ui_wedding)
			{
				txShareLogo.cachedTransform.localPosition = new Vector3(190, -75, 0);
				btnFBShare.transform.localPosition = new Vector3(530, -300, 0);
				btnShare.transform.localPosition = new Vector3(530, -300, 0);
			}
			
			if (isShareClothOrPet)
			{
				// The object is activated before StartCoroutine, since a coroutine cannot be
				// started on an inactive GameObject.
				gameObject.SetActive(true);
				btnFBShare.transform.localPosition = new Vector3(538, -306, 0);
				StartCoroutine(ScreenShot());
			}
		}

		/// <summary>
		/// Hides the share controls, marquee, touch effect and listed objects, shows only the logo,
		/// waits until the frame is drawn, then reads the whole screen into mainScreenShot and
		/// m_Texture and restores everything. The marquee broadcast is paired, false before the
		/// capture and true after it.
		/// </summary>
		private IEnumerator ScreenShot()
		{
			Messenger<bool>.Broadcast("IsOpenMarqueeUI",false);
			clothOrSpiritShareRoot.SetActive(false);
			btnFBShare.SetActive(false);
			m_Sprite_Gray.SetActive(false);
			btn_Back.SetActive(false);
			txShareLogo.cachedGameObject.transform.localPosition = new Vector3(Screen.width-200, -65, 0);
			if (gameObjectsNeedHide != null)
			{
				foreach (var obj in gameObjectsNeedHide)
				{
					obj.gameObject.SetActive(false);
				}
			}

			UI_TouchEff.Ins.HideTouchEff();
			txShareLogo.gameObject.SetActive(true);
			yield return null; //等一帧
			// ReadPixels reads the current render target, so it must run after WaitForEndOfFrame,
			// once the frame with the hidden UI has been drawn.
			yield return new WaitForEndOfFrame();

			Texture2D mCaptrue = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			mCaptrue.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			mCaptrue.Apply();
			mainScreenShot = mCaptrue;
			m_Texture.mainTexture = mCaptrue;
			m_Texture.fixedAspect = true;
			
			
			clothOrSpiritShareRoot.SetActive(true);
			btnFBShare.SetActive(true);
			m_Sprite_Gray.SetActive(true);
			btn_Back.SetActive(true);
			if (gameObjectsNeedHide != null)
			{
				foreach (var obj in gameObjectsNeedHide)
				{
					obj.gameObject.SetActive(true);
				}
			
			}
			// The logo belongs only in the captured frame, so the live window hides it again.
			txShareLogo.gameObject.SetActive(false);
			Messenger<bool>.Broadcast("IsOpenMarqueeUI",true);
		}
		
		public override void OnHideWnd()
		{
			base.OnHideWnd();
		}

	
		private void OnClickShare(GameObject go)
		{
		StartCoroutine( CaptureImage());
		}
		private void OnClickBack(GameObject go)
		{
			HideUI();
		}

		/// <summary>
		/// Releases both share image assets created in InitWndOnStart and detaches the screenshot
		/// from m_Texture.
		/// </summary>
		private void OnDestroy()
		{
			if (logoImage != null)
			{
				txShareLogo.mainTexture = null;
				logoImage.Destroy();
				logoImage = null;
			}
			if (qrCodeImage != null)
			{
				txShareQRCode.mainTexture = null;
				qrCodeImage.Destroy();
				qrCodeImage = null;
			}

			if (m_Texture.mainTexture != null)
			{
				m_Texture.mainTexture = null;
			}
		}

		
		
		
		/// <summary>
		/// The before callback runs first and the after callback last, around either capture path;
		/// the share call, with HandleResult as its completion callback, is made before the after
		/// callback.
		/// </summary>
		private IEnumerator CaptureImage()
		{
			if( screenCaptureBefor != null )
				screenCaptureBefor();
			// Whichever share button is active is hidden during the capture and shown again after
			// it; btnShare is chosen when both are active.
			GameObject showBtn = btnFBShare;
			// Both paths write to this same file, so each share overwrites the previous image.
			string imageUrl = Application.persistentDataPath + "/CutImage.png";
			if (!isShareClothOrPet)
			{
				if (btnShare.activeSelf)
				{
					showBtn = btnShare;
				}

				showBtn.SetActive(false);
				if (GameConfig.PackageEnum.ToString().Contains("CN"))
				{
					txShareQRCode.cachedGameObject.SetActive(true);
				}

				txShareLogo.cachedGameObject.SetActive(true);
				UI_TouchEff.Ins.HideTouchEff();
				yield return null; //等一帧
				yield return new WaitForEndOfFrame(); //不加这个会出错，具体原理不清楚

				Texture2D image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
				//从(0,0)点开始截图
				image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
				image.Apply();
				//写到文件中，这样就保存成功了
				System.IO.File.WriteAllBytes(imageUrl, image.EncodeToPNG());

				// The hidden items come back one frame after the read, which already holds the
				// captured pixels.
				yield return null; //等一帧
				txShareLogo.cachedGameObject.SetActive(false);
				txShareQRCode.cachedGameObject.SetActive(false);
				showBtn.SetActive(true);
				DraritoSDKManager.Singleton.share(GameConfig.ShareType.PICK, imageUrl,HandleResult);
			}
			else
			{
				if (btnShare.activeSelf)
				{
					showBtn = btnShare;
				}

				showBtn.SetActive(false);

				UI_TouchEff.Ins.HideTouchEff();
				// Reuses the shot taken by ScreenShot instead of reading the screen, so it needs
				// OnShowWnd to have run in cloth-or-pet mode first.
				var image = mainScreenShot;
				//写到文件中，这样就保存成功了
				System.IO.File.WriteAllBytes(imageUrl, image.EncodeToPNG());

				yield return null; //等一帧
				showBtn.SetActive(true);


				DraritoSDKManager.Singleton.share(GameConfig.ShareType.PICK, imageUrl,HandleResult);
			}

			if( screenCaptureAfter != null )
				screenCaptureAfter();
		}

		private void HandleResult()
		{
			UIMessageMgr.ShowMessageTips(Localization.Get("分享成功"));
		}
	}
}
