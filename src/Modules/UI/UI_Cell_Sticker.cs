/*
 * Displays one sticker cell in a grid. Show fills the sprite from a group ID and a 1-based index,
 * records the sticker type and a marker-wrapped name, and makes the cell visible. IsGif, called
 * after Show, turns the frame animation back on for type 2 stickers. While the lock object is
 * inactive, a click broadcasts the stored name on one of two Messenger events chosen by type;
 * UI_ChatAutoHorn listens for one of them and appends the name to its input.
 */
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{

    public class UI_Cell_Sticker : MonoBehaviour
    {

        private GameObject m_Obj;
        public GameObject cachedGameObject
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = this.gameObject;
                }
                return this.m_Obj;
            }
        }

        private Transform m_Tf;

        public Transform cachedTransform
        {
            get
            {
                if (this.m_Tf == null)
                {
                    this.m_Tf = this.transform;
                }
                return this.m_Tf;
            }
        }

        [SerializeField]
        private UISprite m_Sprite;
        [SerializeField]
        private GameObject m_Lock;
        [SerializeField]
        private UISpriteAnimationExtend m_Anim;

        private string m_StickerName;
        private uint m_StickerType;

        void Awake()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnClickObj;
        }

        /// <summary>
        /// For group 5 and index 3, the sprite becomes "5_3" and the animation prefix "5". The name
        /// becomes "^53^" for type 2 or "&amp;53&amp;" for type 1; any other type keeps whatever
        /// name was stored before.
        /// </summary>
        public void Show(int index, Item_t_sticker sticker, Item_t_sticker_details sticker_details, bool isZoom)
        {
            m_Anim.framesPerSecond = 8;
            m_Anim.loop = true;
            m_Anim.snap = false;
            m_Anim.namePrefix = string.Format("{0}", sticker.f_GroupID);


            string spriteName = sticker.f_GroupID + "_" + index;
            // Animation is switched off here for every sticker, so IsGif must run afterwards or
            // type 2 stickers show only the static frame.
            m_Anim.enabled = false;
            m_Sprite.spriteName = spriteName;
            m_StickerType = sticker_details.f_Type;
            // With zoom off, the sprite is resized to its native pixel size; with zoom on, it
            // keeps its current widget size.
            if (!isZoom)
            {
                m_Sprite.MakePixelPerfect();
            }
            if (sticker_details.f_Type == 2)
            {
                m_StickerName = string.Format("^{0}{1}^", sticker.f_GroupID, index);
            }
            if (sticker_details.f_Type == 1)
            {
                m_StickerName = string.Format("&{0}{1}&", sticker.f_GroupID, index);
            }
            m_Lock.SetActive(false);

            cachedGameObject.SetActive(true);
        }

        public void IsGif(Item_t_sticker_details sticker_details)
        {
            if (sticker_details.f_Type == 2)
            {
                m_Anim.enabled = true;
            }
        }
        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }

        void OnClickObj(GameObject go)
        {
            // Show always clears the lock, so a shown cell reacts to clicks.
            if (!m_Lock.activeSelf)
            {
                if (m_StickerType == 2)
                {
                    Messenger<string>.Broadcast("Str_ShowDynamicSticker", m_StickerName);
                }
                else {
                    Messenger<string>.Broadcast("AddStickerName", m_StickerName);
                }
            }
        }
    }
}
