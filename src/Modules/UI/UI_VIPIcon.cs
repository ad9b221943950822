/*
 * Shows a player's VIP level badge cloned from a shared prefab, and LoadPrefab must have finished
 * before AddNewVipIcon can clone it. Init places the clone and calls SetVipLevel, which loads that
 * level's texture and shows one of two texture widgets. Levels 1 to 7 use the first widget, and
 * levels 8 to MaxVipLevel use the second; any other value hides both. When a high level was set
 * with rolling requested, Start gives the high-level widget's material a rolling-light shader.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_VIPIcon : MonoBehaviour
    {
        /// <summary>
        /// Shared by all icons, and null until the callback in LoadPrefab runs.
        /// </summary>
        private static GameObject m_prefab;

        [SerializeField]
        private UITexture m_texture_1_7;
        [SerializeField]
        private UITexture m_texture_8_15;


        private int m_vipLevel = 0;

        /// <summary>
        /// Upper bound for valid levels. It is public and writable, so changing it changes which
        /// levels load a texture.
        /// </summary>
        public static int MaxVipLevel =   17;

        private Common.ImageAssetItem m_vipTextureAsset;
        private Texture2D m_vipTexture = null;
        private Material m_material_8_15 = null;
        private const float ClipInterval = 0.05f;
        private bool m_isNeedRoll;
        private bool m_isVipToRoll;
        private Shader m_shader_roll;

        /// <summary>
        /// Finds the shader by name once and caches it. The ! check also fetches it again if the
        /// cached shader has been destroyed.
        /// </summary>
        public Shader ShaderRoll
        {
            get
            {
                if (!m_shader_roll)
                {
                    m_shader_roll = Shader.Find("Unlit/Walk light 1");
                }
                return m_shader_roll;
            }
        }

        /// <summary>
        /// Rolling starts only here. SetVipLevel has to flag it before the first frame; a level set
        /// later does not start it.
        /// </summary>
        private void Start()
        {
            if (m_isVipToRoll)
            {
                StartClip();
            }
        }

        public static void LoadPrefab()
        {
            var asset = new Common.NGUIAssetItem("common", "VIPIcon");

            asset.Load(
                delegate ()
                {
                    m_prefab = (GameObject)asset.Prefab;
                });
        }

        public static UI_VIPIcon AddNewVipIcon()
        {
            return UnityEngine.Object.Instantiate(m_prefab).GetComponent<UI_VIPIcon>();
        }

        public static UI_VIPIcon GetUIVIPIcon(Transform trans)
        {
            return trans.GetComponent<UI_VIPIcon>();
        }

        /// <summary>
        /// Clones the prefab and initializes the clone in one call.
        /// </summary>
        public static UI_VIPIcon AddNewVipIcon(int vipLevel, Transform parent, Vector3 localPosition, float localScale = 1f, bool isNeedRoll = false)
        {
            var icon = UI_VIPIcon.AddNewVipIcon();
            icon.Init(vipLevel, parent, localPosition, localScale, isNeedRoll);
            return icon;
        }

        public void Init(int vipLevel, Transform parent, Vector3 localPosition, float localScale = 1f, bool isNeedRoll = false)
        {
            this.transform.SetParent(parent);
            this.transform.localPosition = localPosition;
            this.transform.localScale = Vector3.one * localScale;
            this.m_isNeedRoll = isNeedRoll;
            this.gameObject.SetActive(true);
            SetVipLevel(vipLevel);
        }

        public void SetVipLevel(int vipLevel, Vector3 newPos)
        {
            this.transform.localPosition = newPos;
            SetVipLevel(vipLevel);
        }

        public void SetVipLevel(int vipLevel)
        {
            m_isVipToRoll = false;
            m_vipLevel = vipLevel;
            if (m_vipLevel > 0 && m_vipLevel <= MaxVipLevel)
            {
                // Textures are loaded by level number from VIPIcon/TopVip/; for example, level 12
                // loads the texture named 12.
                var asset = new Common.ImageAssetItem("VIPIcon/TopVip/", m_vipLevel.ToString());
                m_vipTextureAsset = asset;
                asset.Load(delegate ()
                {
                    // Drops stale loads. If SetVipLevel ran again before this callback, only the
                    // newest asset's texture is applied.
                    if (asset != m_vipTextureAsset)
                    {
                        return;
                    }
                    m_vipTexture = asset.TexObject;
                    // Below level 8 the texture goes to the 1-7 widget, and otherwise to the 8-15
                    // widget, matching the visibility branches below.
                    if (m_vipLevel < 8)
                    {
                        m_texture_1_7.mainTexture = m_vipTexture;
                    }
                    else
                    {
                        m_texture_8_15.mainTexture = m_vipTexture;
                    }
                });
            }
            // m_vipTexture is set only when the load callback runs, so it may still hold the
            // previous level's texture here, until the callback puts the loaded one in.
            if (m_vipLevel > 0 && m_vipLevel < 8)//1-7级，普通VIP
            {
                m_texture_1_7.cachedGameObject.SetActive(true);
                m_texture_8_15.cachedGameObject.SetActive(false);
                m_texture_1_7.mainTexture = m_vipTexture;
            }
            else if (m_vipLevel > 7 && m_vipLevel <= MaxVipLevel)
            {
                m_texture_1_7.cachedGameObject.SetActive(false);
                m_texture_8_15.cachedGameObject.SetActive(true);
                m_texture_8_15.mainTexture = m_vipTexture;
                // Only high levels can roll. m_isVipToRoll was cleared at the top, so setting a
                // lower level cancels a pending roll.
                if (m_isNeedRoll)
                {
                    m_isVipToRoll = true;
                }
            }
            else
            {
                m_texture_1_7.cachedGameObject.SetActive(false);
                m_texture_8_15.cachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Takes the widget's material once and sets the rolling shader on it; later calls do
        /// nothing.
        /// </summary>
        private void StartClip()
        {
            if (m_material_8_15 == null)
            {
                m_material_8_15 = m_texture_8_15.material;
                m_material_8_15.shader = ShaderRoll;
            }
        }

        Vector3 m_offsetV3 = Vector3.zero;
    }
}
