/*
 * Displays one chat sticker cell. Show looks up the sticker's group config and stores its type for
 * callers through GetStickerType. It then shows either a looping sprite animation at a large size
 * or a small still sprite at its laid-out position.
 */
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
	public class UI_Cell_ChatSticker : MonoBehaviour
	{
		GameObject m_Obj;
		Transform m_Tf;
		[SerializeField] private UISprite m_Sprite;
		[SerializeField] private UISpriteAnimationExtend m_Anim;
		/// <summary>
		/// Set by Show and read through GetStickerType; it is 0 until Show has run.
		/// </summary>
		private uint stickerType;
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

		// Get SpriteName
		public string GetSpriteName()
		{
			return m_Sprite.spriteName;
		}

		public uint GetStickerType()
        {
			return stickerType;
        }

		public void Show(StickerInfo info, bool isWorld = false)
		{
            Item_t_sticker_details itemStrcker = Config_t_sticker_details.Singleton.GetConfig(info.groupId);
			stickerType = itemStrcker.f_Type;
			string sprite = null;
			// Type 2 animates at 8 fps, drawn at 160x160. Its position is fixed and ignores
			// info.pos, and it moves to a different fixed spot when isWorld is true.
			if(itemStrcker.f_Type == 2)
            {
				sprite = info.groupId.ToString() + "_" + info.id.ToString();
				m_Anim.framesPerSecond = 8;
				m_Anim.loop = true;
				m_Anim.namePrefix = info.id.ToString();
				m_Sprite.spriteName = sprite;
				m_Sprite.height = 160;
				m_Sprite.width = 160;
				m_Anim.enabled = true;
				m_Anim.snap = false;  
				cachedTransform.localPosition = new Vector3(-140,-120,0);
				if (isWorld)
					cachedTransform.localPosition = new Vector3(100, -160, 0);
			}
			else
            {
				sprite = info.groupId.ToString() + "_" + info.id.ToString();
				m_Anim.snap = false;
				m_Anim.enabled = false;
				m_Anim.namePrefix = info.id.ToString();
				m_Sprite.spriteName = sprite;
				m_Sprite.height = 54;
				m_Sprite.width = 54;
				cachedTransform.localPosition = info.pos;
			}
			cachedGameObject.SetActive(true);
		}
		public void Hide()
		{
			cachedGameObject.SetActive(false);
		}
	}
}
