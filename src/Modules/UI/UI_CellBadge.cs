/*
 * Displays a badge icon loaded from the BadgeIcon folder. Show loads a texture only while no
 * loader is held, so calling it again with another name keeps the current icon. Hide releases the
 * loader, clears the texture and deactivates the object, after which Show loads again.
 */
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class UI_CellBadge : MonoBehaviour
    {
        [SerializeField] private UITexture m_Icon;

        GameObject m_Obj;
        /// <summary>
        /// Caches gameObject the first time it is read.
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

        public void Show(string m_IconName)
        {
            if (m_IconElem == null)
            {
                m_IconElem = new ImageAssetItem("BadgeIcon/", m_IconName, true, false);
                m_IconElem.Load(() =>
                {
                    m_Icon.mainTexture = m_IconElem.TexObject;
                });
            }
            cachedGameObject.SetActive(true);
        }

        public void Hide()
        {
            if (m_IconElem != null)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_Icon.mainTexture = null;
            }
            cachedGameObject.SetActive(false);
        }
    }
}
