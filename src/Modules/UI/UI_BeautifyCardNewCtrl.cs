/*
 * Shows a card's decorations and its chat bubble. Init looks up a beautify card config for each
 * setting and id pair and passes it to SetDecorate, which acts only on the combination slot,
 * loading either a particle effect or a texture into m_combination. The chat bubble sprite is
 * switched by name through SetChat and can be hidden by Init or HideChat. The loaded asset handles
 * are kept in fields so that the next combination change and OnDestroy can release them.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_BeautifyCardNewCtrl : MonoBehaviour
    {
        // channel bg
        [SerializeField] UISprite m_chatBg;

        // 组合装饰
        static string effectPath = "UI/BeautifulCard/";
        static string m_CombinationPath = "Beautify/combination";  // 组合图集目录
        [SerializeField] UITexture m_combination;
        string m_chatName;
        ImageAssetItem m_combinationAsset;

        /// <summary>
        /// Handle and instance for the effect variant of the combination; the image variant uses
        /// m_combinationAsset instead.
        /// </summary>
        EffectAssetItem combinationEffectAsset;
        GameObject combinationEffectObj;
        string m_combinationName;

        /// <summary>
        /// Entries whose id has no config are skipped, so that slot keeps whatever it showed
        /// before.
        /// </summary>
        public void Init(Dictionary<EBeautifySetting, ushort> dic, bool isShowChat)
        {
            foreach (KeyValuePair<EBeautifySetting, ushort> kvp in dic)
            {
                Item_t_beautify_card cfgCard = Config_t_beautify_card.Singleton.GetConfig(kvp.Value);
                if (cfgCard != null)
                {
                    SetDecorate(kvp.Key, cfgCard);
                }
            }

            // 不显示气泡时隐藏气泡
            if (!isShowChat)
            {
                m_chatBg.cachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Scratch field shared by SetDecorate calls; it holds the resource name chosen for the
        /// current call only.
        /// </summary>
        string tempName;
        public void SetDecorate(EBeautifySetting type, Item_t_beautify_card config)
        {
            // A config with an empty f_Resource falls back to f_Effect and is loaded as an effect;
            // e.g. f_Resource "" with f_Effect "fx_a" leads to SetCombination("fx_a", true).
            tempName = config.f_Resource;
            bool isEffect = false;
            if (string.IsNullOrEmpty(tempName))
            {
                tempName = config.f_Effect;
                isEffect = true;
            }

            // Only CardMerge is applied here; the other card slots are accepted and ignored.
            switch (type)
            {
                case EBeautifySetting.CardUp:
                case EBeautifySetting.CardDown:
                case EBeautifySetting.CardSide:
                case EBeautifySetting.CardFrame:
                case EBeautifySetting.CardBackground:
                    break;
                case EBeautifySetting.CardMerge:
                    SetCombination(tempName, isEffect);
                    break;
            }
        }

        public void RemoveDecorate(EBeautifySetting type)
        {
            switch (type)
            {
                case EBeautifySetting.CardUp:
                case EBeautifySetting.CardDown:
                case EBeautifySetting.CardSide:
                case EBeautifySetting.CardFrame:
                case EBeautifySetting.CardBackground:
                    break;
                case EBeautifySetting.CardMerge:
                    // An empty name makes SetCombination hide the combination texture.
                    SetCombination("", false);
                    break;
            }
        }

        public void SetDefaultChat()
        {
            SetChat("cb_default");
        }

        public void SetChat(string name)
        {
            // Only a changed name touches the sprite, so repeating the current name also leaves
            // the bubble's active state as it is.
            if (m_chatName != name)
            {
                m_chatName = name;
                m_chatBg.cachedGameObject.SetActive(true);
                m_chatBg.spriteName = name;
            }
        }

        public void SetCombination(string name, bool isUseEffect)
        {
            // Clearing hides the texture and forgets the name but keeps the loaded asset handles;
            // they are released on the next different name or in OnDestroy.
            if (string.IsNullOrEmpty(name))
            {
                m_combination.cachedGameObject.SetActive(false);
                m_combinationName = null;
                return;
            }

            // Re-applying the current name does nothing, so no asset is reloaded.
            if (m_combinationName != name)
            {
                // The previous image and effect are both released whichever kind is loaded next,
                // so switching from an effect to an image also removes the effect object.
                if (m_combinationAsset != null)
                {
                    m_combinationAsset.Destroy();
                    m_combinationAsset = null;
                }

                if (combinationEffectObj != null)
                {
                    GameObject.Destroy(combinationEffectObj);
                    combinationEffectObj = null;
                }
                if (combinationEffectAsset != null)
                {
                    combinationEffectAsset.Destroy();
                    combinationEffectAsset = null;
                }

                m_combination.cachedGameObject.SetActive(true);

                // 特效
                if (isUseEffect)
                {
                    combinationEffectAsset = new EffectAssetItem(effectPath, name);
                    combinationEffectAsset.Load(() =>
                    {
                        // The effect instance becomes a child of the combination object; if it
                        // carries a UITexture, that texture is anchored to the combination object.
                        combinationEffectObj = NGUITools.AddChild(m_combination.cachedGameObject, combinationEffectAsset.Prefab as GameObject);
                        combinationEffectObj.AddComponent<UIParticlesEffectAutoSort>();
                        UITexture txTemp = combinationEffectObj.GetComponent<UITexture>();
                        if (txTemp != null)
                        {
                            txTemp.SetAnchor(m_combination.cachedGameObject);
                        }
                    });
                }
                else
                {
                    m_combinationAsset = new ImageAssetItem(m_CombinationPath, name);
                    m_combinationAsset.Load(() =>
                    {
                        m_combination.mainTexture = m_combinationAsset.TexObject;
                    });
                }
                // The name is recorded right after the load is started, whether or not its
                // callback has run yet, so a repeat call with the same name is skipped.
                m_combinationName = name;
            }
        }

        public void HideChat()
        {
            m_chatBg.cachedGameObject.SetActive(false);
        }

        void OnDestroy()
        {
            // Releases the image and effect asset handles still held for the combination slot.
            if (m_combinationAsset != null)
            {
                m_combinationAsset.Destroy();
                m_combinationAsset = null;
            }
            
            if (combinationEffectAsset != null)
            {
                combinationEffectAsset.Destroy();
                combinationEffectAsset = null;
            }
        }
    }
}
