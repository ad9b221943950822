/*
 * Displays one symbol cell. Show picks a static sprite or a looping two-frames-per-second
 * animation by the config's GIF flag, stores a '#'-wrapped name built from the config ID and
 * 1-based index, and makes the cell visible. While the lock object is inactive, a click broadcasts
 * that name on AddSymbolName, which UI_ChatAutoHorn appends to its input.
 */
using Common.Messenger;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_Symbol : MonoBehaviour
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

        private string m_SymbolName;

        void Awake()
        {
            UIEventListener.Get(cachedGameObject).onClick = OnClickObj;
        }

        public void Show(int index, Item_t_symbol config, bool isZoom)
        {
            m_Anim.framesPerSecond = 2;
            m_Anim.loop = true;

            string spriteName = null;
            // For ID 3 and index 2, an animated symbol uses frame prefix "3/2/" and starts on
            // "3/2/1", while a static one uses "3/2"; either way the name is "#32#".
            if (config.f_bGIF == 1)
            {
                spriteName = string.Format("{0}/{1}/", config.f_ID, index);
                m_Anim.enabled = true;
                m_Anim.namePrefix = spriteName;
                m_Sprite.spriteName = spriteName + "1";
            }
            else
            {
                spriteName = string.Format("{0}/{1}", config.f_ID, index);
                m_Anim.enabled = false;
                m_Sprite.spriteName = spriteName;
            }
            if (!isZoom)
            {
                m_Sprite.MakePixelPerfect();
            }
            m_SymbolName = string.Format("#{0}{1}#", config.f_ID, index);
            // Show always clears the lock, so clicks on a shown cell broadcast.
            m_Lock.SetActive(false);

            cachedGameObject.SetActive(true);
        }
        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }

        void OnClickObj(GameObject go)
        {
            if (!m_Lock.activeSelf)
            {
                Messenger<string>.Broadcast("AddSymbolName", m_SymbolName);
            }
        }
    }
}
