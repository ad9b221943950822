/*
 * Displays one inline chat symbol at the position computed during text layout. The symbol config's
 * f_bGIF flag decides between an animated frame sequence and a single still sprite.
 */
using Common;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
	public class UI_Cell_ChatSymbol : MonoBehaviour
	{
		GameObject m_Obj;
		Transform m_Tf;
		[SerializeField] private UISprite m_Sprite;
		[SerializeField] private UISpriteAnimationExtend m_Anim;

		/// <summary>
		/// The cached game object. This should always be used over 'gameObject'.
		/// </summary>

		public GameObject cachedGameObject
		{
			get
			{
				if (m_Obj == null) m_Obj = gameObject;
				return m_Obj;
			}
		}

		/// <summary>
		/// The cached transform. This should always be used over 'transform'.
		/// </summary>

		public Transform cachedTransform
		{
			get
			{
				if (m_Tf == null) m_Tf = transform;
				return m_Tf;
			}
		}

		public void Show(SymbolInfo info)
		{
			m_Anim.framesPerSecond = 2;
			m_Anim.loop = true;
			Item_t_symbol tabSymbol = Config_t_symbol.Singleton.GetConfig(info.id);
			string namePrefix = null;
			// With f_bGIF equal to 1, id 3 and num 2 give the prefix "3/2/" and start on frame
			// "3/2/1", looping at 2 fps. Otherwise the sprite is "3/2", not animated, and sized
			// pixel-perfect.
			if (tabSymbol.f_bGIF == 1)
			{
				namePrefix = string.Format("{0}/{1}/", info.id, info.num);
				m_Anim.enabled = true;
				m_Anim.namePrefix = namePrefix;
				m_Sprite.spriteName = namePrefix + "1";
			}
			else
			{
				namePrefix = string.Format("{0}/{1}", info.id, info.num);
				m_Anim.enabled = false;
				m_Sprite.spriteName = namePrefix;
				m_Sprite.MakePixelPerfect();
			}

			cachedTransform.localPosition = info.pos;
			cachedGameObject.SetActive(true);
		}
		public void Hide()
		{
			cachedGameObject.SetActive(false);
		}
	}
}
