/*
 * Draws another player's personal-page theme and dressed-up background from their IDs. Init
 * applies the theme first, then the background. Each setter releases what it loaded before and
 * looks the ID up in the Config_t_Dressup table; ID 0 means the default art. The background may be
 * a plain image or an instantiated particle effect. Dispose releases both, and the owning window
 * calls it when it hides.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public class OtherPlayer_DressedUpCtrl : UI_BaseWidget
    {
        [SerializeField] private UISprite m_TxThemeArrow;
        [SerializeField] private UITexture m_TxThemeBG;
        [SerializeField] private UI_TagManager m_ThemeTagManager;

        [SerializeField] private UITexture m_TxDressedUpBg;
        [SerializeField] private GameObject m_bgRoot;

        private ImageAssetItem m_ThemeBgImage = null;
        private EffectAssetItem m_DressedUpBgEffect = null;
        private ImageAssetItem m_DressedUpBgImage = null;
        private List<GameObject> m_BgObjList = new List<GameObject>();

        public void Init(uint themeID, uint backgroundID)
        {
            SetTheme(themeID);
            SetDressedUpBg(backgroundID);
        }

        /// <summary>
        /// Every tag button is told the theme ID before the background texture is replaced, so they
        /// update even when the config lookup fails.
        /// </summary>
        private void SetTheme(uint themeID)
        {
            bool isDefault = themeID == 0;

            for (int i = 0; i < m_ThemeTagManager.TagArray.Count; i++)
            {
                UI_TagManager.TagData data = m_ThemeTagManager.TagArray[i];
                data.m_Cell.SetThemeButton(themeID);
            }
            ClearTheme();
            var dressUpInfo = Config_t_Dressup.Singleton.GetConfig(themeID);
            // A non-zero ID that is not in the config is logged and leaves the theme unset.
            if (!isDefault && dressUpInfo == null)
            {
                Debug.LogError(string.Format("t_Dressup.xlsx dot find Dressup:{0}", themeID));
                return;
            }
            // In the default case dressUpInfo is never read, so a missing entry for ID 0 is
            // harmless. For a resource named "abc", this gives "abc_BG", which is loaded from
            // "Personal/Theme/".
            string bgName = isDefault ? "default_theme_BG" : string.Format("{0}_BG", dressUpInfo.f_Resources);

            m_TxThemeArrow.spriteName = isDefault ? "s_bg_arrow" : "s_arrow";
            m_TxThemeArrow.MakePixelPerfect();
            // Only non-default themes move the arrow; the default case keeps its current position.
            if (!isDefault) m_TxThemeArrow.transform.localPosition = new Vector3(-370, -5, 0);

            // ClearTheme has just nulled m_ThemeBgImage whenever m_TxThemeBG exists, so each call
            // normally loads a fresh image. The texture is assigned when the load callback runs.
            if (m_ThemeBgImage == null)
            {
                m_ThemeBgImage = new ImageAssetItem("Personal/Theme/", bgName, false);
                m_ThemeBgImage.Load(() =>
                {
                    m_TxThemeBG.mainTexture = m_ThemeBgImage.TexObject;
                });
            }
        }

        private void ClearTheme()
        {
            if (m_TxThemeBG != null && m_ThemeBgImage != null)
            {
                m_ThemeBgImage.Destroy();
                m_ThemeBgImage = null;
                m_TxThemeBG.mainTexture = null;
            }
        }

        /// <summary>
        /// Removes any earlier background first, then picks one of three results: ID 0 loads the
        /// default image; a config entry with an effect name spawns that effect; any other entry
        /// loads the image named by f_Resources.
        /// </summary>
        public void SetDressedUpBg(uint backgroundID)
        {
            ClearBg();
            if (backgroundID == 0)
            {
                if (m_DressedUpBgImage == null)
                {
                    m_DressedUpBgImage = new ImageAssetItem("Personal/Bg", "personal_default_bg", true);
                    m_DressedUpBgImage.Load(() =>
                    {
                        m_TxDressedUpBg.mainTexture = m_DressedUpBgImage.TexObject;
                    });
                }
                return;
            }

            // An unknown non-zero ID is logged and leaves the background empty, because ClearBg
            // has already run.
            var dressUpInfo = Config_t_Dressup.Singleton.GetConfig(backgroundID);
            if (dressUpInfo != null)
            {
                string effectName = dressUpInfo.f_Effect;
                // An entry that names an effect uses the effect only, and no background image is
                // loaded for it.
                if (!string.IsNullOrEmpty(effectName))
                {
                    if (m_DressedUpBgEffect == null)
                    {
                        m_DressedUpBgEffect = new EffectAssetItem(EffectAssetHelp.Subfolder_UI_Info, effectName);
                        m_DressedUpBgEffect.Load(() =>
                             {
                                 // The instance is parented under m_bgRoot, then reset to unit
                                 // scale and zero local position so it sits at the root's origin.
                                 GameObject newBgObj = UnityEngine.Object.Instantiate(m_DressedUpBgEffect.Prefab) as GameObject;
                                 newBgObj.SetActive(true);     
                                 newBgObj.transform.parent = m_bgRoot.transform;
                                 newBgObj.AddComponent<UISelfParticalEffectAutoSort>();
                                 newBgObj.transform.localScale = Vector3.one;
                                 newBgObj.transform.localPosition = Vector3.zero;
                                 //特效不在UI之下会穿透到场景中，故将特效强制设置为UI层
                                 var transforms = newBgObj.GetComponentsInChildren<Transform>(true);
                                 foreach (Transform transform in transforms)
                                 {
                                     transform.gameObject.layer = LayerMask.NameToLayer("NGUI");
                                 }
                                 // The instance is tracked so that ClearBg can destroy it later.
                                 m_BgObjList.Add(newBgObj);
                             });
                    }
                }
                else
                {
                    if (m_DressedUpBgImage == null)
                    {
                        m_DressedUpBgImage = new ImageAssetItem("Personal/Bg", dressUpInfo.f_Resources, true);
                        m_DressedUpBgImage.Load(() =>
                        {
                            m_TxDressedUpBg.mainTexture = m_DressedUpBgImage.TexObject;
                        });
                    }
                }
            }
            else
            {
                Debug.LogError(string.Format("t_Dressup.xlsx dot find Dressup:{0}", backgroundID));
            }
        }

        /// <summary>
        /// Releases the effect asset, destroys every spawned effect object and releases the
        /// background image, then blanks the texture. Each step is guarded, so calling this twice
        /// is harmless.
        /// </summary>
        private void ClearBg()
        {
            if (m_DressedUpBgEffect != null)
            {
                m_DressedUpBgEffect.Destroy();
                m_DressedUpBgEffect = null;
            }

            if (m_BgObjList.Count > 0)
            {
                for (int i = 0; i < m_BgObjList.Count; i++)
                {
                    Destroy(m_BgObjList[i]);
                    m_BgObjList[i] = null;
                }
                m_BgObjList.Clear();
            }

            if (m_DressedUpBgImage != null)
            {
                m_DressedUpBgImage.Destroy();
                m_DressedUpBgImage = null;
                m_TxDressedUpBg.mainTexture = null;
            }
        }

        /// <summary>
        /// Releases the background before the theme. Both release steps null their fields, so a
        /// later Init loads everything again.
        /// </summary>
        public void Dispose()
        {
            ClearBg();
            ClearTheme();
        }
    }
}
