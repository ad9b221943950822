/*
 * Displays one scene option. InitInfo records the scene ID and loads its icon from the
 * CreateRoomIcon/ folder, placing it in the texture when loading completes. Clear releases that
 * asset and blanks the texture.
 */
using UnityEngine;
using Common;

namespace Modules.UI
{
    class UI_CreateRoomItem : MonoBehaviour
    {
        [SerializeField]
        UITexture m_Tex;

        [HideInInspector]
        public uint m_SceneId;
        ImageAssetItem m_IconElem;
        public void InitInfo(Item_t_scene config)
        {
            m_SceneId = config.f_SceneID;
            string url = config.f_Icon;
            m_IconElem = new ImageAssetItem("CreateRoomIcon/", url, false, false);
            if (null != m_IconElem)
            {
                m_IconElem.Load(() => 
                {
                    m_Tex.mainTexture = m_IconElem.TexObject;
                });
            }
        }

        void ClearTex()
        {
            if(m_IconElem != null)
            {
                m_IconElem.Destroy();
                // Nulling the reference makes a second Clear do nothing.
                m_IconElem = null;
                m_Tex.mainTexture = null;
            }
        }

        public void Clear()
        {
            ClearTex();
        }
    }
}
